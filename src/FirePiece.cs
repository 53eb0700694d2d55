using UnityEngine;

// A skill's fired piece: once Init'ed it flies forward (aimed at its target point, if any) for its life
// time, and the first other role it touches (the engine's OnTriggerEnter) takes the skill's hit
// through the caster's RoleSkillControl.AccountSkillHit.
public class FirePiece : MonoBehaviour
{
	public float m_Speed = 20f;
	public float m_LifeTime = 3f;
	public float m_HurtPower = 10f;//命中的伤害
	public Transform[] m_FollowEffectTransform = new Transform[0];
	private RoleAttributeBase m_Role;
	private RS_SkillBase m_Skill;
	private int m_PieceID;

	public void Init(RoleAttributeBase role, RS_SkillBase skill, Transform target, int pieceID)
	{
		m_Role = role;
		m_Skill = skill;
		m_PieceID = pieceID;
		if (target != transform && target != role.transform)
		{
			transform.LookAt(target);
		}
	}
	// 新一轮发射时，上一轮的飞行物消失
	public void OnCreateNextPiece()
	{
		Destroy(gameObject);
	}
	void Update()
	{
		if (m_Skill == null)
		{
			return;
		}
		transform.position += transform.forward * m_Speed * Time.deltaTime;
		m_LifeTime -= Time.deltaTime;
		if (m_LifeTime <= 0f)
		{
			Destroy(gameObject);
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (m_Skill == null)
		{
			return;
		}
		RoleAttributeBase target = other.GetComponent<RoleAttributeBase>();
		if (target == null || target == m_Role)
		{
			return;
		}
		m_Skill.GetComponent<RoleSkillControl>().AccountSkillHit(m_Skill, target, m_HurtPower, 0f, 0f, 0f, m_PieceID);
		Destroy(gameObject);
	}
}
