using UnityEngine;

/// <summary>
/// A character's aim: where it shoots from, where it is hit, and the target it looks at.
/// </summary>
public class GetLookAtX : MonoBehaviour
{
	public GameObject m_ShootPosition;
	public GameObject m_HitPosition;
	public GameObject m_TargetPosition;//跟随当前目标
	Transform m_Target;

	public void SetTarget(Transform target)
	{
		m_Target = target;
	}

	// The role the current target belongs to.
	public RoleAttributeBase GetCurTarget()
	{
		for (Transform t = m_Target; t != null; t = t.parent)
		{
			RoleAttributeBase role = t.GetComponent<RoleAttributeBase>();
			if (role)
			{
				return role;
			}
		}
		return null;
	}

	void Update()
	{
		if (m_Target && m_TargetPosition)
		{
			m_TargetPosition.transform.position = m_Target.position;
		}
	}
}
