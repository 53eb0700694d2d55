/*
 * A multi-arrow ranged attack. Each time a fire piece is created, it plays the fire animation,
 * starts the skill and any charge, then spawns m_ArrowNum copies of m_FirePiece placed alternately
 * left and right of the base rotation. The spread is made by shifting the y component of the
 * rotation quaternion directly, scaled down by 100, rather than by an Euler angle. Each copy is
 * aimed at its own transform or at a shared target, depending on the target kind. Without a piece,
 * the effect is applied directly. A hit that the base accepts adds the strong-arrows buff.
 */
using UnityEngine;

//内力箭术，远程攻击，一次射出若干支箭
public class RS_StrongArrowsShot : RS_SkillBase {

    public int m_FanShapeDegree = 60;
    /// <summary>
    /// The default of one arrow takes the odd branch, and that single arrow keeps rot unchanged.
    /// </summary>
    public int m_ArrowNum = 1;   //arrow number
    protected float m_Rotation; //the angle between two arrow 
    /// <summary>
    /// Allocated on the first cast with m_ArrowNum slots and reused after that.
    /// </summary>
    protected FirePiece[] m_FirePieceInsArray;

    public RS_StrongArrowsShot() {
        ;
    }
    // Use this for initialization
    void Awake() {
        // The spacing is fixed at wake, so m_ArrowNum must be positive by then.
        CreatePieceRotation();
        m_RSID = StaticData.RoleSkills.RS_StrongArrowsShot;
    }
    void CreatePieceRotation() {
        try {
            // With 60 degrees and 7 arrows the spacing is about 8.57. A zero arrow count throws
            // DivideByZeroException, which the catch turns into a log and leaves the spacing at 0.
            m_Rotation = (float)((decimal)m_FanShapeDegree / m_ArrowNum);

        }
        catch {
            Debug.LogError("The arrow num must be more than zero!");
        }
    }

    public override void OnCreateFirePiece(Vector3 pos, Quaternion rot, int pieceID, int targetRoleID) {
        CreateFirePieceAni(targetRoleID);

        OnUseSkillStart();
        // With no charge time, the discharge completes at once, but only when m_DownCreatePiece is
        // set and m_UpDestroyPiece is not.
        if(m_DischargeTime == 0f)
        {
            if (m_DownCreatePiece)
            {
                if (!m_UpDestroyPiece)
                {
                    OnDischargeOk();
                }
            }
        }else
        {
            // With a charge time but no per-step time, the charge starts and its end is scheduled.
            if(m_DischargePerTime <= 0f)
            {
                OnDischargeStart(m_DischargeTime);
                InvokeDischargeOK();
            }
        }

        if (m_FirePiece != null) {
            if(m_FirePieceInsArray != null)
            {
                // The previous cast's instances receive OnCreateNextPiece before their slots are
                // overwritten below.
                foreach(FirePiece fpi in m_FirePieceInsArray)
                {
                    fpi.OnCreateNextPiece();
                }
            }
            else
            {
                m_FirePieceInsArray = new FirePiece[m_ArrowNum];
            }
            for (int i = 0; i < m_ArrowNum; i++) {
                // Each copy spawns at rot, and its rotation is then replaced below.
                m_FirePieceInsArray[i] = Instantiate(m_FirePiece, pos, rot) as FirePiece;
                // An even count splits into left and right pairs with no centre arrow, a step
                // apart. For example, indexes 0 and 1 get offsets of -0.5 and +0.5 steps, and
                // indexes 2 and 3 get -1.5 and +1.5.
                if (m_ArrowNum % 2 == 0) {//双
                    // With 2 arrows and a 30-degree spacing, index 0 gets y - ((0+2)/2 - 0.5) *
                    // 30/100 = y - 0.15, and index 1 gets y + 0.15.
                    if (i % 2 == 0)
                        m_FirePieceInsArray[i].transform.rotation = new Quaternion(rot.x, rot.y - ((i + 2) / 2 - 0.5f) * m_Rotation / 100, rot.z, rot.w);
                    else 
                        m_FirePieceInsArray[i].transform.rotation = new Quaternion(rot.x, rot.y + ((i + 1) / 2 - 0.5f) * m_Rotation / 100, rot.z, rot.w);
                }
                else {
                    // For an odd count, index 0 flies straight, even indexes move y down and odd
                    // indexes move y up. With 3 arrows and a 20-degree spacing, index 1 adds
                    // (1+1)/2 * 20/100 = 0.2 to y, and index 2 subtracts 2/2 * 20/100 = 0.2.
                    if (i == 0)
                        m_FirePieceInsArray[i].transform.rotation = rot;
                    else if (i % 2 == 0) 
                        m_FirePieceInsArray[i].transform.rotation = new Quaternion(rot.x, rot.y - i / 2 * m_Rotation / 100, rot.z, rot.w);
                    else 
                        m_FirePieceInsArray[i].transform.rotation = new Quaternion(rot.x, rot.y + (i + 1) / 2 * m_Rotation / 100, rot.z, rot.w);
                }
                // Every copy follows the same effect transform.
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

            // Aiming defaults to the role's own transform and switches to the look-at target when
            // a look-at system is present.
            if (m_RoleAttribute.m_LookAtXSystem)
            {
                targetPosOri = m_RoleAttribute.m_LookAtXSystem.m_TargetPosition.transform;
            }

            switch (m_SkillTargetKind)
            {
                case StaticData.SkillTargetKind.STK_Null:
                    //if none target must need m_FirePiece is seeking
                    foreach (FirePiece fpi in m_FirePieceInsArray)
                    {
                        // Each copy gets its own transform as its aim reference.
                        fpi.Init(m_RoleAttribute, this, fpi.transform, pieceID);
                    }
                    break;
                case StaticData.SkillTargetKind.STK_Target:
                case StaticData.SkillTargetKind.STK_Rotation:
                case StaticData.SkillTargetKind.STK_Place:
                default:
                    //if current target, get current target position
                    foreach (FirePiece fpi in m_FirePieceInsArray)
                    {
                        // All other kinds share the aim transform chosen above.
                        fpi.Init(m_RoleAttribute, this, targetPosOri, pieceID);
                    }
                        break;
            }
        }
        else
        {//no piece

            // Without a piece, the effect lands directly. It goes to the caster for the self kind;
            // otherwise it goes to the role found by id, and nothing happens if that role or its
            // attribute is missing.
            switch (m_SkillHitKind)
            {
                case StaticData.SkillHitKind.SHK_Self: //self get effect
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

    //override function for skill
    public override bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float pieceskillParam, int pieceId)
    {
        if (!base.OnAccontSkillHit(target, pp, ppo, rp, pieceskillParam, pieceId))
        {
            return false;
        }
        // Added only after the base accepts the hit, for buffcdTime plus bonus time.
        target.m_BuffControl.AddBuff(StaticData.BuffIDs.Buff_StrongArrowsShot, buffcdTime + buffTimeAdd, m_RoleAttribute, new object[] { buffHurtHP, buffRegain });
        return true;
    }
}
