/*
 * A shell skill that sets its identity on wake. On a hit that the base accepts, it puts the cobweb
 * buff on the target for buffcdTime plus bonus time.
 */
using UnityEngine;

public class RS_CobwebShell : RS_SkillBase
{
    public RS_CobwebShell()
    {
        ;
    }
    // Use this for initialization
    void Awake()
    {
        m_RSID = StaticData.RoleSkills.RS_CobwebShell;
    }

    //override function for skill
    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        // A hit refused by the base returns false and adds no buff.
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId))
        {
            return false;
        }

        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_Cobweb, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });

        return true;
    }

    public override void PrintMe()
    {
        print("this is RS_CobwebShell");
    }
}
