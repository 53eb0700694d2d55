/*
 * On a hit that the base accepts, it adds a buff to the target for buffcdTime plus bonus time.
 */
using UnityEngine;

public class RS_CrystalArrow : RS_SkillBase {
    public RS_CrystalArrow() {
        ;
    }
    // Use this for initialization
    void Awake() {

    }

    //override function for skill
    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float pieceskillParam, int pieceId)
    {
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, pieceskillParam, pieceId))
        {
            return false;
        }

        // The buff id used here is Buff_BlowArrowStrike, not one named after this skill.
        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_BlowArrowStrike, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        return true;
    }

    public override void PrintMe()
    {
        print("this is RS_CrystalArrow");
    }
}
