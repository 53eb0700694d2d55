using UnityEngine;
using System.Collections.Generic;

// A grid where the players of a group set their traps.
public class TrapGridComponent : MonoBehaviour
{
	public Dictionary<int, List<GameObject>> m_GroupTraps = new Dictionary<int, List<GameObject>>();

	// The group is gone: its traps are removed.
	public void DestroyGroup(int groupId)
	{
		if (m_GroupTraps.ContainsKey(groupId))
		{
			foreach (GameObject trap in m_GroupTraps[groupId])
			{
				if (trap)
					Destroy(trap);
			}
			m_GroupTraps.Remove(groupId);
		}
	}
}
