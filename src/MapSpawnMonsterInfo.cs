using System;
using System.Collections.Generic;
using GameProtocol;

// A map's waves (Data/MapSpawnMonster.json): for each difficulty (EASY, NORMAL, HARD) its waves, each a list of entries.
public class MapSpawnMonsterInfo
{
	public int MapID;
	public Dictionary<string, List<List<SpawnMonsterInfo>>> Waves = new Dictionary<string, List<List<SpawnMonsterInfo>>>();

	public static MapSpawnMonsterInfo Load(int mapId)
	{
		List<MapSpawnMonsterInfo> maps = DataFile.Load<List<MapSpawnMonsterInfo>>("MapSpawnMonster.json");
		MapSpawnMonsterInfo map = maps.Find(m => m.MapID == mapId);
		if (map == null)
		{
			UnityEngine.Debug.LogWarning("There are no waves for map " + mapId);
			map = new MapSpawnMonsterInfo();
		}
		return map;
	}

	// The waves of a difficulty.
	public List<List<SpawnMonsterInfo>> GetSpawnMonsterInfos(int difficultyMode)
	{
		List<List<SpawnMonsterInfo>> waves;
		if (!Waves.TryGetValue(((GameValueDefine.PVE_DIFFICULTY_MODE)difficultyMode).ToString(), out waves))
			waves = new List<List<SpawnMonsterInfo>>();
		return waves;
	}

	// The entries of one wave; none past the last wave.
	public List<SpawnMonsterInfo> GetSpawnMonsterInfos(int difficultyMode, int wave)
	{
		List<List<SpawnMonsterInfo>> waves = GetSpawnMonsterInfos(difficultyMode);
		return (wave >= 0 && wave < waves.Count) ? waves[wave] : new List<SpawnMonsterInfo>();
	}

	public int GetAllWave(int difficultyMode)
	{
		return GetSpawnMonsterInfos(difficultyMode).Count;
	}

	// The entry of the wave that spawns this monster.
	public SpawnMonsterInfo GetSpawnMonsterInfo(int difficultyMode, int wave, string monsterName)
	{
		foreach (SpawnMonsterInfo smi in GetSpawnMonsterInfos(difficultyMode, wave))
		{
			if (Array.IndexOf(smi.MonsterNames, monsterName) >= 0)
				return smi;
		}
		return null;
	}

	// Every monster the map spawns, in any difficulty.
	public List<string> GetMonsterNames()
	{
		List<string> names = new List<string>();
		foreach (List<List<SpawnMonsterInfo>> waves in Waves.Values)
			foreach (List<SpawnMonsterInfo> wave in waves)
				foreach (SpawnMonsterInfo smi in wave)
					foreach (string name in smi.MonsterNames)
						if (!names.Contains(name))
							names.Add(name);
		return names;
	}
}
