/*
 * Sets up a buff on Awake that reduces speed, and gives it 5 seconds when no duration was set
 * earlier.
 */
using UnityEngine;

public class Buff_SoulFighten : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_SoulFighten;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_ReduceSpeed;
        if (0 == m_BuffCDTime)  //防止在unity编辑器中出错
        {
            m_BuffCDTime = m_BuffCDTimeBase = 5f;
        }
    }	
    
}
