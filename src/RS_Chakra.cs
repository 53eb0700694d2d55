/*
 * A fan-shaped skill that fires several pieces. When a piece is created, it plays the fire
 * animation, starts the skill and any charge, then spawns m_ArrowNum copies of m_FirePiece spread
 * evenly around the given yaw. Copies from the previous cast are notified before their array slots
 * are reused. Each copy is aimed at its own transform or at a shared target, depending on the
 * target kind. Without a fire piece, the effect goes straight to the caster or to the target role.
 * A hit that the base accepts adds the noise buff.
 */
using UnityEngine;

public class RS_Chakra : RS_SkillBase {
    
    public int m_FanShapeDegree = 60;
    public int m_ArrowNum = 4;   //arrow number
    protected float m_Rotation; //the angle between two arrow 
    /// <summary>
    /// Created on the first cast with m_ArrowNum slots and reused afterwards, so a later change to
    /// m_ArrowNum does not resize it.
    /// </summary>
    protected FirePiece[] m_FirePieceInsArray;
    public RS_Chakra() {
        ;
    }
    // Use this for initialization
    void Awake() {
        // The spacing is computed once on wake, so m_FanShapeDegree and m_ArrowNum must be set
        // before then; later changes are not picked up.
        CreatePieceRotation();
        buffcdTime = 3.0f;
    }
    void CreatePieceRotation() {
        // 60/4 gives a 15-degree step, 60/7 about 8.57. Unlike the other fan skill, a zero count
        // throws here uncaught.
        m_Rotation = (float)((decimal)m_FanShapeDegree / m_ArrowNum);
    }

    public override void OnCreateFirePiece(Vector3 pos, Quaternion rot, int pieceID, int targetRoleID) {
        CreateFirePieceAni(targetRoleID);

        OnUseSkillStart();

        // With no charge time, the discharge completes at once, but only when m_DownCreatePiece is
        // set and m_UpDestroyPiece is not.
        if (m_DischargeTime == 0f) {
            if (m_DownCreatePiece) {
                if (!m_UpDestroyPiece) {
                    OnDischargeOk();
                }
            }
        }
        else {
            // With a charge time but no per-step time, the charge starts and its completion is
            // scheduled through InvokeDischargeOK.
            if (m_DischargePerTime <= 0f) {
                OnDischargeStart(m_DischargeTime);
                InvokeDischargeOK();
            }
        }

        if (m_FirePiece != null) {
            if (m_FirePieceInsArray != null) {
                // Instances from the previous cast receive OnCreateNextPiece before their slots
                // are overwritten below.
                foreach (FirePiece fpi in m_FirePieceInsArray) {
                    fpi.OnCreateNextPiece();
                }
            }
            else {
                m_FirePieceInsArray = new FirePiece[m_ArrowNum];
            }
            // Centres the fan: with 4 arrows the offset is 1.5, giving steps of -1.5, -0.5, 0.5
            // and 1.5 times 15 degrees.
            float centreOffset = (m_ArrowNum - 1) / 2f;
            for (int i = 0; i < m_ArrowNum; i++) {
                // Only the Euler y angle is offset; pitch and roll are copied from rot.
                Quaternion pieceRot = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y + (i - centreOffset) * m_Rotation, rot.eulerAngles.z);
                m_FirePieceInsArray[i] = Instantiate(m_FirePiece, pos, pieceRot) as FirePiece;
                m_FirePieceInsArray[i].m_FollowEffectTransform = m_FirePieceTransform;
            }

            // Falls back to a RoleAttributeBase on this object and logs an error when there is
            // none.
            if (!m_RoleAttribute) {
                m_RoleAttribute = GetComponent<RoleAttributeBase>();
                if (!m_RoleAttribute)
                    Debug.LogError("There is no RoleAttribute component!");
            }

            Transform targetPosOri = m_RoleAttribute.transform;

            // Aiming defaults to the role's own transform and switches to the look-at target
            // position when a look-at system exists.
            if (m_RoleAttribute.m_LookAtXSystem) {
                targetPosOri = m_RoleAttribute.m_LookAtXSystem.m_TargetPosition.transform;
            }

            switch (m_SkillTargetKind) {
                case StaticData.SkillTargetKind.STK_Null:
                    //if none target must need m_FirePiece is seeking
                    foreach (FirePiece fpi in m_FirePieceInsArray) {
                        // Each copy is given its own transform as its aim reference.
                        fpi.Init(m_RoleAttribute, this, fpi.transform, pieceID);
                    }
                    break;
                case StaticData.SkillTargetKind.STK_Target:
                case StaticData.SkillTargetKind.STK_Rotation:
                case StaticData.SkillTargetKind.STK_Place:
                default:
                    //if current target, get current target position
                    foreach (FirePiece fpi in m_FirePieceInsArray) {
                        // All other kinds share the single aim transform chosen above.
                        fpi.Init(m_RoleAttribute, this, targetPosOri, pieceID);
                    }
                    break;
            }
        }
        else {//no piece

            // Without a piece, the effect is applied directly. For the self kind it goes to the
            // caster. Otherwise the role is looked up by id, and nothing happens if it or its
            // attribute is missing.
            switch (m_SkillHitKind) {
                case StaticData.SkillHitKind.SHK_Self://self get effect
                    DoSkillEffect(m_RoleAttribute);
                    break;
                case StaticData.SkillHitKind.SHK_Target:
                case StaticData.SkillHitKind.SHK_Land:
                default:
                    RoleInfo roleInfoTarget = RoleInfo.GetRoleInfo(targetRoleID);
                    if (roleInfoTarget != null)
                        if (roleInfoTarget.m_RoleAttribute)
                            DoSkillEffect(roleInfoTarget.m_RoleAttribute);
                    break;
            }
        }
    }

    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float pieceskillParam, int pieceId) {
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, pieceskillParam, pieceId)) {
            return false;
        }
        // Lasts 3 seconds, as set in Awake, plus buffTimeAdd.
        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_Noise, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        return true;
    }
    public override void OnSkillHurt(RoleAttributeBase target, float hurtm, RoleAttributeBase role, StaticData.SkillHitAttribute nature, bool isTriggerDead, bool isCrist)
    {
        // Damage reaches the target unchanged.
        target.OnHurtHP(hurtm, role, nature, isTriggerDead, isCrist);
    }
    public override void PrintMe() {
        print("this is RS_MultipleShot");
    }
}
