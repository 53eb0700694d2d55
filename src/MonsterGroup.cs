using UnityEngine;
using System.Collections.Generic;

// The monsters sent against one group of players, the group's players and its guard HP.
public class MonsterGroup
{
	public int m_GroupID;
	public int m_DifficultyMode;
	public List<PlayerInfo> m_PlayerList = new List<PlayerInfo>();
	public Dictionary<int, MonsterInfo> m_MonsterList = new Dictionary<int, MonsterInfo>();
	public List<int> m_KilledMonsterIDs = new List<int>();
	public int guardHPBase = 100;
	public float guardFloatEnd = 0;

	public MonsterGroup(int groupId, int difficultyMode)
	{
		m_GroupID = groupId;
		m_DifficultyMode = difficultyMode;
		if (SpawnPlayerInGroup.Instance)
			m_PlayerList = SpawnPlayerInGroup.Instance.m_PlayerList.FindAll(p => p.m_GroupID == groupId);
	}

	public void SetPlayerList(List<PlayerInfo> players)
	{
		m_PlayerList = players;
	}

	public void OnPlayerDisconnected(PlayerInfo player)
	{
		m_PlayerList.Remove(player);
	}

	// The spawned monster joins the group with its role; the group hears of its death before the spawner does.
	public void SpawnMonster(int player, long roleID, int objid, int groupId, int team, int camp, string monsterPrefabName, GameObject monster, int count)
	{
		MonsterInfo info = new MonsterInfo();
		info.objid = objid;
		info.m_RoleID = roleID;
		info.m_GroupID = groupId;
		info.m_Team = team;
		info.m_Camp = (PlayerCamp.playerCamp)camp;
		info.m_MonsterPrefabName = monsterPrefabName;
		info.m_position = monster.transform.position;
		m_MonsterList[objid] = info;
		MonsterAttribute mo = monster.GetComponent<MonsterAttribute>();
		if (mo)
		{
			mo.SetPlayer(info);
			mo.OnDoMonsterDead += new MonsterAttribute.DoMonsterDead(OnMonsterDead);
			mo.OnDoMonsterDestroy += new MonsterAttribute.DoMonsterDestroy(OnMonsterDestroy);
		}
	}

	void OnMonsterDead(MonsterAttribute monster)
	{
		m_MonsterList.Remove(monster.m_Player.objid);
		if (!monster.m_Crossed)
			m_KilledMonsterIDs.Add((int)monster.m_MonsterPrefabID);
	}

	void OnMonsterDestroy(MonsterAttribute monster)
	{
		m_MonsterList.Remove(monster.m_Player.objid);
	}

	public int GetAliveMonster()
	{
		int alive = 0;
		foreach (MonsterInfo info in m_MonsterList.Values)
		{
			if (info.m_RoleAttribute && !info.m_RoleAttribute.IsDead())
				alive++;
		}
		return alive;
	}

	// Example: kills of ids 1, 1 and 3 give "1,1,3".
	public string GetKilledMonsterIDStr()
	{
		return string.Join(",", m_KilledMonsterIDs);
	}

	// A monster of this group got through: the group's guard HP drops by its cost.
	public void OnMonsterCross(MonsterAttribute monster)
	{
		if (MonsterTargetPosition.Instance)
			MonsterTargetPosition.Instance.UpdateGuardHP(m_GroupID, monster.monsterTypeReduceHp, 0);
	}

	public void DestroyGroup()
	{
		foreach (MonsterInfo info in m_MonsterList.Values)
		{
			if (info.m_RoleAttribute)
				Object.Destroy(info.m_RoleAttribute.gameObject);
		}
		m_MonsterList.Clear();
	}
}
