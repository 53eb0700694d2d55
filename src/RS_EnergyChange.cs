/*
 * A skill that, after the hit check alone, gives the target the absorb-hurt buff, passing the
 * skill's hurt factor as the third buff data value.
 */
using UnityEngine;

public class RS_EnergyChange : RS_SkillBase {
    public RS_EnergyChange() {
        ;
    }
    // Use this for initialization
    void Awake() {

    }

    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        // Only the hit check runs; the base OnAccontSkillHit is not called.
        if (!IsCanAccountSkillHit(target, pp, ppo, rp, skillParam))
        {
            return false;
        }
        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_AbsorbHurt, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain, m_SkillHurtP});
        return true;
    }

    public override void PrintMe()
    {
        print("this is RS_EnergyChange");
    }
}
