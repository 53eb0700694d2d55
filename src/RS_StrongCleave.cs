/*
 * Sets its identity on wake. On a hit that the base accepts, it adds the armor-broken buff to the
 * target for buffcdTime plus bonus time.
 */
using UnityEngine;

public class RS_StrongCleave : RS_SkillBase {
    public RS_StrongCleave() {
    }
    // Use this for initialization
    void Awake() {
        m_RSID = StaticData.RoleSkills.RS_StrongCleave;
    }

    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float pieceskillParam, int pieceId)
    {
        // A hit refused by the base returns false and adds no buff.
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, pieceskillParam, pieceId))
        {
            return false;
        }
        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_ArmorBroken, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        return true;
    }
}
