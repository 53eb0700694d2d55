using UnityEngine;

// A monster's role: its wave (m_Team), prefab, spawn position, path and brain.
public class MonsterInfo : RoleInfo
{
	public long m_RoleID;
	public int m_Team;
	public string m_MonsterPrefabName;
	public Vector3 m_position;
	public int m_PathId;
	public int m_BrainId;
}
