/*
 * On a hit that the base accepts, it gives the target the power-up buff for 3.5 seconds plus bonus
 * time. When stuff is in use, m_StuffUp is added to the buff data and the cooldown is cut by 20
 * percent.
 */
using UnityEngine;

public class RS_BonusDamage : RS_SkillBase {
    public RS_BonusDamage() {
    }
    // Use this for initialization
    void Awake() {
        m_RSID = StaticData.RoleSkills.RS_BonusDamage;
        buffcdTime = 3.5f;
    }

    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId))
        {
            return false;
        }
        // Stays 0 unless stuff is in use.
        float addBuffP = 0f;
        if (m_IsUseStuff)
            addBuffP = m_StuffUp;

        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_PowerUp, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain, addBuffP });
        return true;
    }

    public override float GetCDTime()
    {
        // With a 10-second base and stuff in use, the cooldown becomes 10 * 0.8 = 8 seconds.
        // Without stuff it stays at the base.
        float reduceCDUp = 0.2f;
        if (m_IsUseStuff)
            m_CDTime = m_CDTimeBase * (1f -reduceCDUp);
        else
            m_CDTime = m_CDTimeBase;
        return base.GetCDTime();
    }

    public override void PrintMe()
    {
        print("this is RS_BoostJump");
    }
}
