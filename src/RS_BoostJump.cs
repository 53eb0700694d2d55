/*
 * A jump skill. On a hit that the base accepts, it moves the target relative to the skill's
 * forward direction using the fixed arguments 10, 20 and 20. When stuff is in use, the cooldown is
 * shortened by 20 percent.
 */
using UnityEngine;

public class RS_BoostJump : RS_SkillBase {
    public RS_BoostJump() {
    }
    // Use this for initialization
    void Awake() {
        m_RSID = StaticData.RoleSkills.RS_BoostJump;
    }

    public override void DoMoveRelativePos(RoleAttributeBase rolet)
    {
        // The local robot takes its direction from the PlayerMesh child, and other roles from this
        // object's forward.
        if (m_RoleAttribute.RobotIsMine())
        {
            rolet.DoMoveRelativePos((int)RSID, m_SkillPieceKind, base.transform.FindChild("PlayerMesh").forward, m_PenetrationP, 10.0f, 20f, 20f);
        }
        else
        {
            rolet.DoMoveRelativePos((int)RSID, m_SkillPieceKind, base.transform.forward, m_PenetrationP, 10.0f, 20f, 20f);
     
        }
       
        base.DoMoveRelativePos(rolet);
    }

    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
    {
        // The target is moved only after the base accepts the hit; otherwise the method returns
        // false.
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId))
        {
            return false;
        }
        //移动
        DoMoveRelativePos(target);
        return true;
    }

    public override float GetCDTime()
    {
        float reduceCDUp = 0.2f;
        // For example, a 5-second base becomes 4 seconds with stuff and stays 5 seconds without
        // it.
        if (m_IsUseStuff)
            m_CDTime = m_CDTimeBase * (1f - reduceCDUp);
        else
            m_CDTime = m_CDTimeBase;
        return base.GetCDTime();
    }

    public override void PrintMe()
    {
        print("this is RS_BoostJump");
    }
}
