using UnityEngine;

/// <summary>
/// The AI's sensor: roles entering its trigger become the AI's enemies or friends by camp, and leave on exit.
/// </summary>
public class MessageForAI : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		AIOfCharacter ai = GetComponent<AIOfCharacter>();
		RoleAttributeBase self = GetComponent<RoleAttributeBase>();
		RoleAttributeBase role = other.gameObject.GetComponent<RoleAttributeBase>();
		if (!ai || !self || !role || role == self || self.m_Player == null || role.m_Player == null)
		{
			return;
		}
		if (role.m_Player.m_Camp != self.m_Player.m_Camp)
		{
			if (!ai.EnemyInCollider.Contains(role))
			{
				ai.EnemyInCollider.Add(role);
			}
		}
		else if (!ai.FriendInCollider.Contains(role))
		{
			ai.FriendInCollider.Add(role);
		}
	}

	void OnTriggerExit(Collider other)
	{
		AIOfCharacter ai = GetComponent<AIOfCharacter>();
		RoleAttributeBase role = other.gameObject.GetComponent<RoleAttributeBase>();
		if (ai && role)
		{
			ai.DestoryPlayerFromList(role);
		}
	}
}
