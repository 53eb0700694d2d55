/*
 * A frost skill. On a hit that the base accepts, it adds the move speed and attack speed change
 * buffs to the target, and adds the impact limit buff only for piece 0. Damage from this skill
 * goes straight to the target's OnHurtHP with its arguments unchanged.
 */
using UnityEngine;



public class RS_ChainFrost : RS_SkillBase
{
    private RoleAttributeBase role;
    private int index;
    public float ExploDis=3f;

    public RS_ChainFrost()
    {
        ;
    }
    // Use this for initialization
    void Awake()
    {
        // With a 0.01-second base, the buff durations come almost entirely from buffTimeAdd.
        buffcdTime = 0.01f;
    }

    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId))
        {
            return false;
        }
        float pPower = target.MPCur;
        if (m_IsUseStuff)
            pPower *= m_StuffUp;

        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_ChangeMoveSpd, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_ChangeAS, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        //calc first shot
        if (pieceId == 0)
        {
            // Only the first piece of a shot applies the impact limit; later pieces add just the
            // two speed changes.
            target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_LimitImpact, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        }
        return true;
    }

    public override void OnSkillHurt(RoleAttributeBase target, float hurtm, RoleAttributeBase role, StaticData.SkillHitAttribute nature, bool isTriggerDead, bool isCrist)
    {
        // Every argument is passed straight through to the target.
        target.OnHurtHP(hurtm, role, nature, isTriggerDead, isCrist);
    }

    public override void PrintMe()
    {
        print("this is RS_ChainFrost");
    }
}
