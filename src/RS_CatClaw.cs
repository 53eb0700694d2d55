/*
 * A three-stage melee combo. Each time a fire piece is created, the skill picks the next stage's
 * piece, animations, charge times, cooldown and spawn bones from parallel arrays, then lets the
 * base create the piece. The stage index advances after each use. Each use also cancels the
 * pending reset, so the combo returns to stage one only when m_DischargeAniPlayDelay passes with
 * no further use. On wake, a coroutine waits for a skinned mesh and then fills the spawn transform
 * arrays with finger bones. The skill costs no MP, and its cooldowns scale with the role's attack
 * cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 射箭者-那由他猫爪。近战三连。
/// 因为 需要换三种 技能 
/// </summary>
public class RS_CatClaw : RS_SkillBase
{
    /// <summary>
    /// The skinned mesh transform under which finger bones are searched; it stays null until
    /// GetRootBone finds a mesh.
    /// </summary>
    private Transform RootTransform;

    //各策划值
    public Actions[] m_DischargeAni_s;//进入等待状态的动作
    public Actions[] m_DischargeLoopAni_s;//循环等待动作
    public float[] m_DischargeTime_s;//等待时间
    public float[] m_DischargePerTime_s;//蓄力位移时间
    public float[] m_CDTime_s;//cd时间

    public FirePiece[] m_FirePiece_s;
    public string[] m_FirePiecesName;

    //第几个了
    private int m_DischargeAniIndex;

    /// <summary>
    /// These must be sized in the inspector, because InitFirePieceTransform writes index 0 of the
    /// first two arrays and indexes 0 and 1 of the third.
    /// </summary>
    public Transform[] firstTransform;
    public Transform[] SecondTransform;
    public Transform[] ThirdTransform;

    /// <summary>
    /// The idle time after a stage before the combo falls back to stage one.
    /// </summary>
    public float m_DischargeAniPlayDelay;
    public RS_CatClaw()
    {
        ;
    }
	// Use this for initialization
	void Awake()
	{
        m_RSID = StaticData.RoleSkills.RS_CatClaw;
        // Bones are not looked up here; the coroutine keeps retrying until a mesh exists.
        StartCoroutine(GetRootBone());
    }

    //处理为0
    public override void InitSkillMP(int mp)
    {
        m_ExpendMP = 0;
    }

  

    IEnumerator GetFirePieceOb()
    {
        List<FirePiece> FirePiecesList = new List<FirePiece>();
        if (m_FirePiecesName.Length > 0)
        {
            foreach (string fpn in m_FirePiecesName)
            {
                try
                {
                }
                catch
                {
                }
                yield return new WaitForSeconds(0.5f);
            }
            m_FirePiece_s = FirePiecesList.ToArray();
        }
    }

    IEnumerator GetRootBone()
    {
        // Waits three seconds before the first search, then checks every skinned mesh among the
        // children.
        yield return new WaitForSeconds(3f);
        SkinnedMeshRenderer[] smrs = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach (SkinnedMeshRenderer smr in smrs)
        {
            // Later matches overwrite earlier ones, so the last mesh not named Animal is the one
            // used.
            if (smr.name != "Animal")
            {
                RootTransform = smr.GetComponent<Transform>();
            }
        }

        // With no match, a fresh coroutine starts after half a second, and this repeats until a
        // mesh appears. The bone arrays are filled only after that.
        if (null == RootTransform)
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(GetRootBone());
        }
        else
        {
            InitFirePieceTransform();
        }
    }

    Transform FirePieceTransform(string bonename)
    {
        // Returns the last child with exactly this name, or null if none matches. RootTransform
        // must already be set.
        Transform bone = null;
        Transform[] bones = RootTransform.GetComponentsInChildren<Transform>();
        foreach (Transform ta in bones)
        {
            if (ta.name == bonename)
            {
                bone = ta;
            }
        }
        return bone;
    }
    void InitFirePieceTransform()
    {
        // Stage one spawns from the right finger, stage two from the left finger, and stage three
        // from both.
        firstTransform[0] = FirePieceTransform("Bip01 R Finger1");
        SecondTransform[0] = FirePieceTransform("Bip01 L Finger1");
        ThirdTransform[0] = FirePieceTransform("Bip01 R Finger1");
        ThirdTransform[1] = FirePieceTransform("Bip01 L Finger1");
    }

    //不为0
    public override float GetCDTime()
    {
        // Fills the cooldown only when it is zero or less. For example, a stage multiplier of 1.5
        // with a 0.8 attack cooldown gives 1.2 seconds.
        if (m_CDTime <= 0)
            m_CDTime = m_CDTime_s[m_DischargeAniIndex] * m_RoleAttribute.GetAttackCD();
        return base.GetCDTime();
    }

    void ResetDischargeAniIndex()
    {
        // Invoked by name after the combo delay. It returns the cooldown, charge times and spawn
        // bones to stage one so the next use starts the combo over.
        m_DischargeAniIndex = 0;
        m_CDTime = m_CDTime_s[m_DischargeAniIndex] * m_RoleAttribute.GetAttackCD();
        m_DischargeTime = m_DischargeTime_s[m_DischargeAniIndex];
        m_DischargePerTime = m_DischargePerTime_s[m_DischargeAniIndex];
        m_FirePieceTransform = firstTransform;
    }

    public override void OnCreateFirePiece(Vector3 pos, Quaternion rot, int pieceID, int targetRoleID)
    {
        if (m_RoleAttribute.IsMine())
        {
            // For the local player's own role, the sight is scaled 0.3 seconds later through an
            // Invoke of GetSightScale.
            Invoke("GetSightScale", 0.3f);
        }

        // With no stage pieces configured, the combo logic is skipped and the base creates
        // whatever m_FirePiece already holds.
        if (m_FirePiece_s.Length > 0)
        {
            // Cancelling the pending reset keeps the combo going as long as uses arrive within the
            // delay.
            CancelInvoke("ResetDischargeAniIndex");
            // With three pieces, a fourth use within the delay computes 3 % 3 = 0 and starts again
            // at stage one.
            m_DischargeAniIndex = m_DischargeAniIndex % m_FirePiece_s.Length;

            // Each setting is copied only if its array is long enough; otherwise the previous
            // value stays and a warning is logged.
            if (m_DischargeAniIndex < m_DischargeAni_s.Length)
                m_DischargeAni = m_DischargeAni_s[m_DischargeAniIndex];
            else
                Debug.LogWarning("Come to RS_CatClaw skill,but the m_DischargeAni_s length is not enough! check the array.");

            if (m_DischargeAniIndex < m_DischargeLoopAni_s.Length)
                m_DischargeLoopAni = m_DischargeLoopAni_s[m_DischargeAniIndex];
            else
                Debug.LogWarning("Come to RS_CatClaw skill,but the m_DischargeLoopAni_s length is not enough! check the array.");

            if (m_DischargeAniIndex < m_DischargeTime_s.Length)
                m_DischargeTime = m_DischargeTime_s[m_DischargeAniIndex];
            else
                Debug.LogWarning("Come to RS_CatClaw skill,but the m_DischargeTime_s length is not enough! check the array.");

            if (m_DischargeAniIndex < m_DischargePerTime_s.Length)
                m_DischargePerTime = m_DischargePerTime_s[m_DischargeAniIndex];
            else
                Debug.LogWarning("Come to RS_CatClaw skill,but the m_DischargePerTime_s length is not enough! check the array.");

            if (m_DischargeAniIndex < m_CDTime_s.Length)
            {
                // The cooldown is left unchanged when no role attribute is set.
                if (m_RoleAttribute)
                    m_CDTime = m_CDTime_s[m_DischargeAniIndex] * m_RoleAttribute.GetAttackCD();
            }
            else
                Debug.LogWarning("Come to RS_CatClaw skill,but the m_CDTime_s length is not enough! check the array.");

            #region 小改动~
            //三段式攻击 变化 fire piece
            switch (m_DischargeAniIndex)
            {
                case 0:
                    m_FirePieceTransform = firstTransform;
                    break;
                case 1:
                    m_FirePieceTransform = SecondTransform;
                    break;
                case 2:
                    m_FirePieceTransform = ThirdTransform;
                    break;
                // For indexes above 2, the spawn transforms set last stay in place.
                default:
                    break;
            }

            // The index is already wrapped, so this read stays inside m_FirePiece_s. That array's
            // length sets the number of stages.
            m_FirePiece = m_FirePiece_s[m_DischargeAniIndex];
            //m_DischargeAniPlayDelay时间后重置第一个~
            m_DischargeAniIndex++;
            // The index has already moved to the next stage. If no use arrives within the delay,
            // ResetDischargeAniIndex sends the combo back to stage one.
            Invoke("ResetDischargeAniIndex", m_DischargeAniPlayDelay);
            #endregion
        }
        base.OnCreateFirePiece(pos, rot, pieceID, targetRoleID);
    }
    void GetSightScale()
    {
        // Called by name through Invoke from OnCreateFirePiece.
        warGUIFrontSight.Instance.GetSightScale(0.3f);
    }
    public override void PrintMe()
    {
        print("this is RS_CatClaw");
    }
}
