using UnityEngine;
using System.Collections;

/// <summary>
/// HP, MP and the state every role shares (players, companions, monsters); the role's link to its RoleInfo.
/// </summary>
public class RoleAttributeBase : MonoBehaviour
{
	public delegate void OnRoleDestroy(RoleAttributeBase role);
	public event OnRoleDestroy OnRoleDestroyed;

	public float HPCur = 100;
	public float m_HPMax = 100;
	public float MPCur = 100;
	public float m_MPMax = 100;
	public float m_MoveSpeed = 3;
	public float m_AttackCD = 1;//攻击间隔(秒), 也是连击的倍率
	public Transform[] assistTrans = new Transform[0];
	public RoleInfo m_Player;
	public GetLookAtX m_LookAtXSystem;
	public BuffControl m_BuffControl;
	bool m_IsDead = false;

	protected virtual void Awake()
	{
		m_BuffControl = GetComponent<BuffControl>();
		if (m_BuffControl == null)
		{
			m_BuffControl = gameObject.AddComponent<BuffControl>();
		}
	}

	protected virtual void OnDestroy()
	{
		if (OnRoleDestroyed != null)
		{
			OnRoleDestroyed(this);
		}
		RoleInfo.DelInRoleList(m_Player);
	}

	public virtual void SetPlayer(RoleInfo p)
	{
		m_Player = p;
		p.m_RoleAttribute = this;
		RoleInfo.AddInRoleList(p);
		ObjectExtend.RegObject(gameObject, p.objid);
	}

	/// <summary>
	/// A negative hurt heals. A hit with isTriggerDead false leaves at least 1 HP.
	/// </summary>
	public void OnHurtHP(float hurt, RoleAttributeBase from, StaticData.SkillHitAttribute attribute, bool isTriggerDead, bool isCrist)
	{
		if (m_IsDead)
		{
			return;
		}
		HPCur = Mathf.Clamp(HPCur - hurt, isTriggerDead ? 0 : Mathf.Min(1, HPCur), m_HPMax);
		if (HPCur <= 0)
		{
			m_IsDead = true;
			OnDead(from);
		}
	}

	protected virtual void OnDead(RoleAttributeBase killer)
	{
	}

	public bool IsDead()
	{
		return m_IsDead;
	}

	public bool IsMine()
	{
		return m_Player != null && m_Player.objid == RoleInfo.SelfObjID;
	}

	// A robot is driven here in stand-alone mode, or when it is the local player's.
	public bool RobotIsMine()
	{
		return ConfigSingle.stand_alone || IsMine();
	}

	public float GetAttackCD()
	{
		return m_AttackCD;
	}

	public void ResumeHPMP(float hp, float mp)
	{
		if (m_IsDead)
		{
			return;
		}
		HPCur = Mathf.Min(HPCur + hp, m_HPMax);
		MPCur = Mathf.Min(MPCur + mp, m_MPMax);
	}

	// The skill decides how it moves the role.
	public void MoveRelativePos(RoleAttributeBase role, RS_SkillBase skill)
	{
		skill.DoMoveRelativePos(role);
	}

	/// <summary>
	/// Pushes the role by dis along dir (negative: backwards) at speed, in an arc of the given height.
	/// </summary>
	public void DoMoveRelativePos(int skillID, SkillPieceKind pieceKind, Vector3 dir, float penetration, float dis, float speed, float height)
	{
		dir.y = 0;
		StartCoroutine(DoPush(dir.normalized * dis, speed, height));
	}

	IEnumerator DoPush(Vector3 offset, float speed, float height)
	{
		Vector3 start = transform.position;
		float time = speed > 0 ? offset.magnitude / speed : 0;
		for (float t = Time.deltaTime; t < time; t += Time.deltaTime)
		{
			float k = t / time;
			transform.position = start + offset * k + Vector3.up * (height * Mathf.Sin(Mathf.PI * k));
			yield return null;
		}
		transform.position = start + offset;
	}
}
