/*
 * A healing skill: on a hit that passes the check, it heals the target by a fraction of the
 * caster's maximum HP.
 */
using UnityEngine;

//花之生命
public class RS_BeautLife : RS_SkillBase
{
    public RS_BeautLife()
    {
        ;
    }
    // Use this for initialization
    void Awake()
    {
    }

    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        // Only the hit check is used; the base OnAccontSkillHit is not called.
        if (!IsCanAccountSkillHit(target, pp, ppo, rp, skillParam))
        {
            return false;
        }
        // Healing is passed as negative hurt. With m_SkillHurtP 0.1 and a maximum of 1000 HP,
        // OnHurtHP receives -100.
        float healHP = m_SkillHurtP * m_RoleAttribute.m_HPMax;
        target.OnHurtHP(-healHP, m_RoleAttribute, StaticData.SkillHitAttribute.SHA_Nature, false, false);
        
        return true;
    }

    public override void PrintMe()
    {
        print("this is RS_MagicHurt");
    }
}
