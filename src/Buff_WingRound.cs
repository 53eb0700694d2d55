/*
 * Sets up the wing-round buff on Awake with no effect kind.
 */
using UnityEngine;
/// <summary>
/// 护城军团技能
/// </summary>
public class Buff_WingRound : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_WingRound;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_Null;
        // Assigns 5 seconds every time, replacing any duration set earlier.
        m_BuffCDTime = m_BuffCDTimeBase = 5f;
    }	
}
