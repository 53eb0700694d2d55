/*
 * A use is tracked by private flags: m_Enable gates FireDown, m_Using marks a use from its start
 * until OnUseSkillEnd, and m_Incanting and m_Discharging mark the timed phases. Stand-alone only,
 * the ends of those phases are scheduled with Invoke by name. There, OnFireDown pays the MP and
 * then either incants or discharges at once, and DischargeSkill makes the piece or applies the
 * effect directly. Every ending path goes through OnUseSkillEnd, which reports to
 * RoleSkillControl. The cooldown runs from m_UseTime, set when MP is paid and again when a piece
 * is created.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Protocol;
using StaticData;

// The base of the RS_* skills: cooldown and MP, one use from fire-down through incant and discharge to
// its end (RoleSkillControl.OnRoleUseSkillEnd), the pieces it fires and the hits they account.
// Stand-alone the use runs here; online the server's messages drive the same steps.
public class RS_SkillBase : MonoBehaviour
{
	public RoleSkills m_RSID;
	public RoleAttributeBase m_RoleAttribute;
	public bool m_DefaultSkill = false;//由开火键释放
	public int m_ShortCutNum = 0;//快捷键位置，0为无
	public bool m_SwitchSkill = false;
	/// <summary>
	/// In seconds, compared in CheckCanUseSkill with the time since m_UseTime.
	/// </summary>
	public float m_CDTime = 0f;
	public float m_CDTimeBase = 0f;
	public float m_ExpendMP = 0f;
	public float m_IncantTime = 0f;//吟唱时间
	public float m_DischargeTime = 0f;//释放时间
	public float m_DischargePerTime = 0f;
	public Actions m_DischargeAni;
	public Actions m_DischargeLoopAni;
	public bool m_DownCreatePiece = false;
	public bool m_UpDestroyPiece = false;
	public bool m_FollowPieceSkill = false;
	public List<RoleAttributeBase> m_FollowRole = new List<RoleAttributeBase>();
	public FirePiece m_FirePiece;
	public Transform[] m_FirePieceTransform = new Transform[0];
	public RealsePoint m_RealsePoint = RealsePoint.LocalZero;
	public Transform m_realsePointTransform;
	public string m_RealessPosBoneName = "";
	public SkillTargetKind m_SkillTargetKind = SkillTargetKind.STK_Null;
	public SkillHitKind m_SkillHitKind = SkillHitKind.SHK_Self;
	public SkillPieceKind m_SkillPieceKind = SkillPieceKind.SPK_Null;
	public float m_SkillHurtP = 0f;
	public float m_PenetrationP = 0f;
	public bool m_IsUseStuff = false;
	public float m_StuffUp = 0f;
	public float buffcdTime = 0f;
	public float buffTimeAdd = 0f;
	public float buffHurtHP = 0f;
	public float buffRegain = 0f;
	public bool StartSkillMark = false;
	public bool m_MPEnough = true;//CheckSkill的结果

	private RoleSkillControl m_SkillControl;
	private bool m_Enable = false;
	private bool m_Using = false;
	private bool m_Incanting = false;
	private bool m_Discharging = false;
	/// <summary>
	/// Negative infinity makes a skill that was never used ready: Time.time minus it is infinite,
	/// above any cooldown.
	/// </summary>
	private float m_UseTime = float.NegativeInfinity;
	private float m_IncantEndTime;
	private Vector3 m_FirePos;
	private Quaternion m_FireRot;

	public RoleSkills RSID
	{
		get { return m_RSID; }
	}

	/// <summary>
	/// Bind runs here, in Start and at each entry point, because calls can come before either. It
	/// only fills an unset role, so one given in the inspector is kept.
	/// </summary>
	void OnEnable()
	{
		Bind();
	}
	void Start()
	{
		Bind();
	}
	void Bind()
	{
		if (!m_RoleAttribute)
		{
			m_RoleAttribute = GetComponent<RoleAttributeBase>();
		}
	}
	// Found on first use: a server message may come before Start, from a control added after the skill.
	private RoleSkillControl m_RoleSkillControl
	{
		get { return m_SkillControl ? m_SkillControl : (m_SkillControl = GetComponent<RoleSkillControl>()); }
	}
	public virtual void PrintMe()
	{
		print("this is " + GetType().Name);
	}
	public virtual void InitSkillMP(int mp)
	{
		m_ExpendMP = mp;
	}
	public virtual float GetCDTime()
	{
		return m_CDTime;
	}

	public void EnableSkill()
	{
		Bind();
		m_Enable = true;
		// A skill chosen by its shortcut is used at once; the default skill waits for the fire key.
		if (!m_DefaultSkill && m_ShortCutNum > 0)
		{
			FireDown();
		}
	}
	public void DisableSkill()
	{
		m_Enable = false;
	}

	bool HasMP()
	{
		// Needs a bound role with a buff control. MPCur 10 against a cost of 15 fails unless the
		// buff control reports MP as free.
		return m_RoleAttribute.m_BuffControl.IsMPFree() || m_RoleAttribute.MPCur >= m_ExpendMP;
	}
	public SkillReturn CheckCanUseSkill()
	{
		Bind();
		// The checks run in this order: no role, dead, cooling down, short of MP. With m_CDTime 3
		// and a use at 10 s, a check at 12.5 s gives SR_Err and one at 13 s gives SR_OK.
		if (!m_RoleAttribute || m_RoleAttribute.IsDead() || Time.time - m_UseTime < GetCDTime() || !HasMP())
		{
			return SkillReturn.SR_Err;
		}
		return SkillReturn.SR_OK;
	}
	public void CheckSkill()
	{
		Bind();
		m_MPEnough = HasMP();
	}
	public virtual bool DoSkillExpend()
	{
		Bind();
		if (!HasMP())
		{
			return false;
		}
		// Free MP skips the cost, yet the cooldown below still starts.
		if (!m_RoleAttribute.m_BuffControl.IsMPFree())
		{
			m_RoleAttribute.MPCur -= m_ExpendMP;
		}
		m_UseTime = Time.time;
		return true;
	}

	public SkillReturn FireDown()
	{
		Bind();
		if (!m_Enable)
		{
			return SkillReturn.SR_Err;
		}
		// RoleSkillControl.FireDown is called whatever the check gives; ret only goes back to the
		// caller.
		SkillReturn ret = CheckCanUseSkill();
		m_RoleSkillControl.FireDown(this, m_RoleSkillControl.GetCurTarget());
		return ret;
	}
	public void FireUp()
	{
		// Stand-alone, releasing fire ends the use here; online, the control sends it on.
		if (ConfigSingle.stand_alone)
		{
			OnDischargeOk();
		}
		else
		{
			m_RoleSkillControl.FireUp(this);
		}
	}
	// 单机：技能在本地开始
	public void OnFireDown(Vector3 pos, Quaternion rot)
	{
		// Not enough MP: the control is told the use ended, without m_Using ever being set.
		if (!DoSkillExpend())
		{
			m_RoleSkillControl.OnRoleUseSkillEnd(this);
			return;
		}
		m_Using = true;
		m_FirePos = pos;
		m_FireRot = rot;
		// An incant time of 0 or less discharges in the same call.
		if (m_IncantTime > 0f)
		{
			OnStartIncant(m_IncantTime, -1);
		}
		else
		{
			DischargeSkill();
		}
	}
	public void OnFireUp(Vector3 pos, Quaternion rot)
	{
		OnDischargeOk();
	}
	public void OnFireDownErr(SkillReturn ret)
	{
		Debug.Log("Skill " + RSID + " can not be used: " + ret);
	}

	public void OnStartIncant(float time, int pieceID)
	{
		m_Using = true;
		m_Incanting = true;
		// The end time is kept so OnAddIncantTime can push it back. An incant of 1 s started at
		// 5.0 ends at 6.0; adding 0.5 at 5.8 moves the end to 6.5, and IncantOver is invoked again
		// 0.7 s later.
		m_IncantEndTime = Time.time + time;
		if (ConfigSingle.stand_alone)
		{
			Invoke("IncantOver", time);
		}
	}
	public void OnAddIncantTime(float time)
	{
		if (!m_Incanting)
		{
			return;
		}
		m_IncantEndTime += time;
		if (ConfigSingle.stand_alone)
		{
			CancelInvoke("IncantOver");
			Invoke("IncantOver", m_IncantEndTime - Time.time);
		}
	}
	/// <summary>
	/// Invoked by name, so this method must keep its name and take no parameters.
	/// </summary>
	void IncantOver()
	{
		OnIncantOk();
		DischargeSkill();
	}
	public void OnIncantOk()
	{
		m_Incanting = false;
		CancelInvoke("IncantOver");
	}
	public void OnIncantBreakOut(float time)
	{
		OnUseSkillEnd();
	}

	public void DischargeSkill()
	{
		if (!ConfigSingle.stand_alone)
		{
			m_RoleSkillControl.OnDischargeSkill(this);
			return;
		}
		// Stand-alone, the piece starts at the position and rotation stored by OnFireDown, with
		// piece id 0. The target id is the current target's objid, or -1 when there is no target
		// or it has no player info.
		RoleAttributeBase target = m_RoleSkillControl.GetCurTarget();
		OnCreateFirePiece(m_FirePos, m_FireRot, 0, target != null && target.m_Player != null ? target.m_Player.objid : -1);
	}
	public void CheckDischargeSkill()
	{
		// 跟随技能：对每个跟随的角色释放
		for (int i = 0; i < m_FollowRole.Count; i++)
		{
			m_RoleSkillControl.DischargeSkill2(this, m_FollowRole[i], m_FollowRole[i].transform.position, i);
		}
		// Cleared after the loop, so each follow role is discharged once per call, passed its
		// index in the list.
		m_FollowRole.Clear();
	}
	public void OnDischargeStart(float time)
	{
		m_Using = true;
		m_Discharging = true;
	}
	public void InvokeDischargeOK()
	{
		Invoke("OnDischargeOk", m_DischargeTime);
	}
	public void OnChangeDischargeTime(float time)
	{
		// Only a running discharge is rescheduled, to end the given number of seconds from now
		// rather than from its start.
		if (m_Discharging)
		{
			CancelInvoke("OnDischargeOk");
			Invoke("OnDischargeOk", time);
		}
	}
	public void OnDischargeOk()
	{
		OnUseSkillEnd();
	}
	public void OnDischargeBreakOut(float time)
	{
		OnUseSkillEnd();
	}
	public void OnBreakOut()
	{
		OnUseSkillEnd();
	}
	public void OnUseSkillStart()
	{
		m_Using = true;
		// Resetting m_UseTime here counts the cooldown from the piece's creation.
		m_UseTime = Time.time;
	}
	public void OnUseSkillEnd()
	{
		CancelInvoke("IncantOver");
		CancelInvoke("OnDischargeOk");
		m_Incanting = false;
		m_Discharging = false;
		// Invokes and phase flags are cleared every time, but the control hears of the end only
		// once per use: a FireUp that comes after an automatic end returns here.
		if (!m_Using)
		{
			return;
		}
		m_Using = false;
		m_RoleSkillControl.OnRoleUseSkillEnd(this);
	}

	// 面向目标
	public void CreateFirePieceAni(int targetRoleID)
	{
		RoleInfo info = RoleInfo.GetRoleInfo(targetRoleID);
		if (info != null && info.m_RoleAttribute)
		{
			// Turns the caster only around the vertical axis. An unknown id, or a target at the
			// same spot, leaves the rotation unchanged.
			Vector3 dir = info.m_RoleAttribute.transform.position - transform.position;
			dir.y = 0f;
			if (dir != Vector3.zero)
			{
				transform.rotation = Quaternion.LookRotation(dir);
			}
		}
	}
	public virtual void OnCreateFirePiece(Vector3 pos, Quaternion rot, int pieceID, int targetRoleID)
	{
		CreateFirePieceAni(targetRoleID);
		OnUseSkillStart();
		// There are three cases. With no discharge time, the use ends here only for a piece
		// created on press and not destroyed on release; any other such use waits for fire-up.
		// With a discharge time and no per-time interval, the use ends after that time. With an
		// interval, nothing is scheduled here. So the end can be reported before the piece below
		// exists.
		if (m_DischargeTime == 0f)
		{
			if (m_DownCreatePiece && !m_UpDestroyPiece)
			{
				OnDischargeOk();
			}
		}
		else if (m_DischargePerTime <= 0f)
		{
			OnDischargeStart(m_DischargeTime);
			InvokeDischargeOK();
		}
		OnCreateSubFirePiece(pos, rot, pieceID, targetRoleID);
	}
	public void OnCreateSubFirePiece(Vector3 pos, Quaternion rot, int pieceID, int targetRoleID)
	{
		if (m_FirePiece == null)
		{
			// With no piece, a self skill acts on the caster and other skills act on the role with
			// that id; an unknown id does nothing.
			RoleAttributeBase target = m_RoleAttribute;
			if (m_SkillHitKind != SkillHitKind.SHK_Self)
			{
				RoleInfo info = RoleInfo.GetRoleInfo(targetRoleID);
				target = info != null ? info.m_RoleAttribute : null;
			}
			if (target)
			{
				DoSkillEffect(target);
			}
			return;
		}
		FirePiece piece = Instantiate(m_FirePiece, pos, rot) as FirePiece;
		piece.m_FollowEffectTransform = m_FirePieceTransform;
		// The aim is the piece's own transform for STK_Null. Otherwise it is the look-at target
		// when the role has that system, and the caster's own transform when it does not.
		Transform targetPos = m_RoleAttribute.transform;
		if (m_SkillTargetKind == SkillTargetKind.STK_Null)
		{
			targetPos = piece.transform;
		}
		else if (m_RoleAttribute.m_LookAtXSystem)
		{
			targetPos = m_RoleAttribute.m_LookAtXSystem.m_TargetPosition.transform;
		}
		piece.Init(m_RoleAttribute, this, targetPos, pieceID);
	}
	public void PieceHitEffect(int pieceId, int objId)
	{
		Debug.Log(this + " piece " + pieceId + " hit " + objId);
	}

	// 无飞行物的技能直接作用在角色身上
	public void DoSkillEffect(RoleAttributeBase target)
	{
		m_RoleSkillControl.AccountSkillHit(this, target, 0f, 0f, 0f, 0f, 0);
	}
	public bool IsCanAccountSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam)
	{
		Bind();
		return target && !target.IsDead() && m_RoleAttribute;
	}
	public virtual bool OnAccontSkillHit(RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
	{
		if (!IsCanAccountSkillHit(target, pp, ppo, rp, skillParam))
		{
			return false;
		}
		// Damage is pp times the buff control's damage scale, so pp 40 at scale 2 hurts for 80. It
		// is always a physical, non-critical hit that may kill.
		OnSkillHurt(target, pp * m_RoleAttribute.m_BuffControl.GetDamageScale(), m_RoleAttribute, SkillHitAttribute.SHA_Physics, true, false);
		return true;
	}
	public virtual void OnSkillHurt(RoleAttributeBase target, float hurtm, RoleAttributeBase role, SkillHitAttribute nature, bool isTriggerDead, bool isCrist)
	{
		target.OnHurtHP(hurtm, role, nature, isTriggerDead, isCrist);
	}
	// 推人的技能重写此方法；默认不移动角色
	public virtual void DoMoveRelativePos(RoleAttributeBase rolet)
	{
	}
}
