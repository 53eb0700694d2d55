/*
 * Sets up the shock-wave buff on Awake as an effect that reduces speed.
 */
using UnityEngine;
/// <summary>
/// 冲击波 减速buff
/// </summary>
public class Buff_ShockWave : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_ShockWave;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_ReduceSpeed;
        // Uses 5 seconds for both the current and base duration only when no duration was set
        // before Awake; a nonzero value is kept.
        if (0 == m_BuffCDTime)  //防止在unity编辑器中出错
        {
            m_BuffCDTime = m_BuffCDTimeBase = 5f;
        }
    }	
    
}
