/*
 * The warrior's greatsword third skill. It sets its identity on wake, and on a hit that the base
 * accepts it adds the crack-down buff for buffcdTime plus bonus time.
 */
using UnityEngine;

/// <summary>
/// 战士大剑三技能
/// </summary>
public class RS_CrackDown : RS_SkillBase {
    public RS_CrackDown() {
        ;
    }
    // Use this for initialization
    void Awake() {
        m_RSID = StaticData.RoleSkills.RS_CrackDown;
    }

    //override function for skill
    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        // A hit refused by the base returns false and adds no buff.
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId))
        {
            return false;
        }

        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_CrackDown, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        return true;
    }

    public override void PrintMe()
    {
        print("this is RS_CrackDown");
    }
}
