/*
 * Sets up the shield-wall buff on Awake with its ID and no effect kind, and leaves the duration as
 * it was.
 */
using UnityEngine;
/// <summary>
/// 城墙技能 hp+益处
/// </summary>
public class Buff_ShieldWall : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_ShieldWall;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_Null;
    }	
}
