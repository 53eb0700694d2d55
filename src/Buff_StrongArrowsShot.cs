/*
 * Marks the strong-arrow buff as reducing speed on Awake and leaves its duration as it was.
 */
using UnityEngine;
/// <summary>
/// 强箭 减速buff
/// </summary>
public class Buff_StrongArrowsShot : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_StrongArrowsShot;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_ReduceSpeed;
    }
}
