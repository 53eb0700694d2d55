/*
 * A chain skill. Once the base accepts its cost, it asks the caster's role to move relative to
 * this skill. On a hit that the base accepts, it puts the chain buff on the target for 3.5 seconds
 * plus any bonus time.
 */
using UnityEngine;

public class RS_AstrictChain : RS_SkillBase {
    public RS_AstrictChain() {
    }

    void Awake()
    {
        m_RSID = StaticData.RoleSkills.RS_AstrictChain;
        buffcdTime = 3.5f;
    }

    /// <summary>
    /// A refused expenditure returns false and nothing moves.
    /// </summary>
    public override bool DoSkillExpend()
    {
        if (base.DoSkillExpend())
        {
            m_RoleAttribute.MoveRelativePos(m_RoleAttribute, this);
            return true;
        }
        return false;
    }

    public override void DoMoveRelativePos(RoleAttributeBase rolet)
    {
        // The local robot takes its direction from the PlayerMesh child's forward, and other roles
        // from this object's forward. The fixed arguments -0.8, 1 and 0 are the same in both
        // cases.
        if (m_RoleAttribute.RobotIsMine())
        {
            rolet.DoMoveRelativePos((int)RSID, m_SkillPieceKind, base.transform.FindChild("PlayerMesh").forward, m_PenetrationP, -0.8f, 1f, 0.0f);
        }
        else
        {
            rolet.DoMoveRelativePos((int)RSID, m_SkillPieceKind, base.transform.forward, m_PenetrationP, -0.8f, 1f, 0.0f);

        }
        
        base.DoMoveRelativePos(rolet);
    }

    //override function for skill
    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        // A hit refused by the base returns false and adds no buff.
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId))
        {
            return false;
        }
        float addBuffP = 0f;
        if (m_IsUseStuff)
            addBuffP = m_StuffUp;

        // The third buff data value is 0, or m_StuffUp when stuff is in use.
        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_AstrictChain, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain, addBuffP });

        return true;
    }

    public override void PrintMe() {
        print("this is RS_AstrictChain");
    }
}
