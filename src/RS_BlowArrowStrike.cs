/*
 * An archer skill that only sets its identity on wake and otherwise relies entirely on
 * RS_SkillBase.
 */
using UnityEngine;

/// <summary>
/// 射箭者-射一枚巨型黄金弩箭，一箭穿心~
/// </summary>
public class RS_BlowArrowStrike : RS_SkillBase
{

    public RS_BlowArrowStrike()
    {
        ;
    }
    // Use this for initialization
    void Awake()
    {
        m_RSID = StaticData.RoleSkills.RS_BlowArrowStrike;
    }

    public override void PrintMe()
    {
        print("this is RS_TurnArtillery");
    }
}
