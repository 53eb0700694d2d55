/*
 * Sets up the trap buff on Awake as an effect that reduces speed.
 */
using UnityEngine;
/// <summary>
/// 陷阱 减速buff
/// </summary>
public class Buff_TrapSlow : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_TrapSlow;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_ReduceSpeed;
        // A nonzero duration set earlier is kept; only zero becomes 5 seconds for both current and
        // base values.
        if (0 == m_BuffCDTime)  //防止在unity编辑器中出错
        {
            m_BuffCDTime = m_BuffCDTimeBase = 5f;
        }
    }	
    
}
