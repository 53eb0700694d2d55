/*
 * MoveTo only records the destination and raises m_Moving. Each Update then moves the object
 * straight toward it by speed × deltaTime. When the rest of the way fits in one step, it lands
 * exactly on the destination and lowers the flag. IsArrived reports that flag, so it is also true
 * before any MoveTo.
 */
using UnityEngine;

// Moves its object toward a destination at the role's current speed, frame by frame, while enabled.
public class Locomotion_Base : MonoBehaviour
{
	public float m_Speed = 2f;
	protected Vector3 m_Destination;
	protected bool m_Moving = false;

	public void MoveTo(Vector3 pos)
	{
		m_Destination = pos;
		m_Moving = true;
	}

	public bool IsArrived()
	{
		return !m_Moving;
	}

	protected virtual void Update()
	{
		if (!m_Moving)
			return;
		float speed = m_Speed;
		RoleAttributeBase role = GetComponent<RoleAttributeBase>();
		if (role && role.m_BuffControl)
			speed = role.m_MoveSpeed * role.m_BuffControl.GetMoveSpeedScale();
		Vector3 dir = m_Destination - transform.position;
		float step = speed * Time.deltaTime;
		// Snapping here keeps the last step from overshooting the destination.
		if (dir.magnitude <= step)
		{
			transform.position = m_Destination;
			m_Moving = false;
		}
		else
		{
			transform.position = transform.position + dir.normalized * step;
		}
	}
}
