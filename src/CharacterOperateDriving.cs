using UnityEngine;

/// <summary>
/// Walks the character to a destination at its current move speed, frame by frame.
/// </summary>
public class CharacterOperateDriving : MonoBehaviour
{
	public enum Carrier { None, Skate }
	public Carrier m_Carrier = Carrier.None;
	RoleAttributeBase m_Role;
	Vector3 m_Destination;
	bool m_Moving = false;
	int m_TargetID = -1;

	/// <summary>
	/// objid is the role being chased (-1 none): while chasing, the character keeps its facing.
	/// </summary>
	public void SetDestination(int objid, Vector3 pos)
	{
		m_TargetID = objid;
		m_Destination = pos;
		m_Moving = true;
	}

	public float GetRemainingDistance()
	{
		if (!m_Moving)
		{
			return 0;
		}
		Vector3 to = m_Destination - transform.position;
		to.y = 0;
		return to.magnitude;
	}

	public float GetCurMoveSpd()
	{
		if (m_Role == null)
		{
			m_Role = GetComponent<RoleAttributeBase>();
		}
		return m_Role.m_MoveSpeed * m_Role.m_BuffControl.GetMoveSpeedScale();
	}

	void Update()
	{
		if (!m_Moving)
		{
			return;
		}
		float step = GetCurMoveSpd() * Time.deltaTime;
		if (m_Role.IsDead())
		{
			m_Moving = false;
			return;
		}
		Vector3 to = m_Destination - transform.position;
		to.y = 0;
		if (to.magnitude <= step)
		{
			transform.position += to;
			m_Moving = false;
			return;
		}
		transform.position += to.normalized * step;
		if (m_TargetID == -1)
		{
			transform.rotation = Quaternion.LookRotation(to);
		}
	}
}
