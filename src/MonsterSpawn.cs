/*
 * Each spawner enters the static Instances list in Awake and leaves it in OnDestroy, and every
 * static query scans that list in order. Awake also takes an object id, loads the spawn table for
 * Netbase's current map id and starts one loading coroutine per monster name, so the map id must
 * be set before the component is added. A prefab is known by name only once its coroutine has
 * finished; until then lookups give null. Spawning, network sync and death handling are left to
 * subclasses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameProtocol;

// A spawner of the tower-defence map: the map's waves, the monster groups, and the monster prefabs it
// loads by name from the bundles "monster/<name>_prefab.unity3d".
public abstract class MonsterSpawn : MonoBehaviour
{
	public static List<MonsterSpawn> Instances = new List<MonsterSpawn>();

	public MapSpawnMonsterInfo m_MapSpawnMonsterInfo;
	public Dictionary<int, MonsterGroup> m_MonsterGroups = new Dictionary<int, MonsterGroup>();
	public bool m_Spawning = false;
	public int m_ObjID;
	private Dictionary<string, GameObject> m_LoadedMonsters = new Dictionary<string, GameObject>();

	protected void Awake()
	{
		Instances.Add(this);
		m_ObjID = RoleInfo.AllocateRoleID();
		ObjectExtend.RegObject(gameObject, m_ObjID);
		m_MapSpawnMonsterInfo = MapSpawnMonsterInfo.Load(Netbase.Singleton.m_MapID);
		foreach (string name in m_MapSpawnMonsterInfo.GetMonsterNames())
			StartCoroutine(LoadMonster(name));
	}

	protected void OnDestroy()
	{
		Instances.Remove(this);
	}

	IEnumerator LoadMonster(string name)
	{
		WWW www = new WWW("monster/" + name + "_prefab.unity3d");
		yield return www;
		// A failed load leaves the name absent, so IsAllMonsterLoadOk stays false from then on.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("Monster " + name + " did not load: " + www.error);
			yield break;
		}
		// The main asset is taken before Unload(false), which frees the bundle but keeps the
		// assets already loaded from it.
		m_LoadedMonsters[name] = www.assetBundle.mainAsset as GameObject;
		www.assetBundle.Unload(false);
	}

	public GameObject GetMonsterPrefabWithName(string name)
	{
		GameObject prefab = null;
		m_LoadedMonsters.TryGetValue(name, out prefab);
		return prefab;
	}

	public static bool IsAllMonsterLoadOk()
	{
		foreach (MonsterSpawn spawn in Instances)
		{
			foreach (string name in spawn.m_MapSpawnMonsterInfo.GetMonsterNames())
			{
				// Unity's bool conversion also treats a destroyed prefab as not loaded.
				if (!spawn.GetMonsterPrefabWithName(name))
					return false;
			}
		}
		// With no spawners at all, this is true.
		return true;
	}

	public static bool isSpawning()
	{
		foreach (MonsterSpawn spawn in Instances)
		{
			if (spawn.m_Spawning)
				return true;
		}
		return false;
	}

	public static MonsterGroup getMonsterGroup(int groupId)
	{
		foreach (MonsterSpawn spawn in Instances)
		{
			// When several spawners hold the id, the first one in Instances wins.
			if (spawn.m_MonsterGroups.ContainsKey(groupId))
				return spawn.m_MonsterGroups[groupId];
		}
		return null;
	}

	// The local player's group.
	public static MonsterGroup getMonsterGroup()
	{
		PlayerInfo player = SpawnPlayerInGroup.Instance ? SpawnPlayerInGroup.Instance.GetLocalPlayerInfo() : null;
		return player != null ? getMonsterGroup(player.m_GroupID) : null;
	}

	// The kinds of monster a wave of the current difficulty brings, each once.
	public static StaticData.MonsterPrefabID[] GetMonsterIDs(int wave)
	{
		List<StaticData.MonsterPrefabID> ids = new List<StaticData.MonsterPrefabID>();
		foreach (MonsterSpawn spawn in Instances)
		{
			// The difficulty comes from MonsterSpawnTF's static mode, not from a parameter.
			foreach (SpawnMonsterInfo smi in spawn.m_MapSpawnMonsterInfo.GetSpawnMonsterInfos((int)MonsterSpawnTF.m_DifficultyMode, wave))
			{
				foreach (string name in smi.MonsterNames)
				{
					GameObject prefab = spawn.GetMonsterPrefabWithName(name);
					MonsterAttribute mo = prefab ? prefab.GetComponent<MonsterAttribute>() : null;
					// Duplicates are skipped, and so are names with no loaded prefab or no
					// MonsterAttribute. A wave naming MA_Archer twice and MA_Warrior once gives
					// [MA_Archer, MA_Warrior], in first-seen order.
					if (mo && !ids.Contains(mo.m_MonsterPrefabID))
						ids.Add(mo.m_MonsterPrefabID);
				}
			}
		}
		return ids.ToArray();
	}

	// The next wave is announced; SpawnPlayerInGroup passes it on to its listeners.
	public virtual void NoticeSpawnNextWave0(float nextWaveTime, int round, int waveNum, int difficultyMode)
	{
		if (SpawnPlayerInGroup.Instance)
			SpawnPlayerInGroup.Instance.DoNoticeSpawnNextWave(GameValueDefine.PVP_PVE.PVE, (int)nextWaveTime, waveNum, difficultyMode);
	}

	public abstract void StartSpawnMonster();
	public abstract void CltStartSpawnMonster();
	public abstract void StartSpawn();
	public abstract bool IsCanSpawn(int groupId);
	public abstract void PlayerDisconnected(PlayerInfo roleInfo);
	public abstract void OnMonsterDead(MonsterAttribute monster);
	public abstract void SyncMonster(int player, long roleID, int objid, int team, int camp, string monsterPrefabName, int difficultyMode, Vector3 pos, int ai, int pathId);
	[RPC]
	public abstract void SyncFightState(int readyroleid, int ready, int total);
	[RPC]
	public abstract void SyncReplayGameClt(int guardHP, int allHP);
}
