using UnityEngine;

namespace GameProtocol
{
	// One entry of a wave (Data/MapSpawnMonster.json): SpawnCount rounds of MonsterNames over SpawnTime
	// seconds at Position, then NextTime seconds before the next entry; PathIds and BrainIds follow MonsterNames.
	public class SpawnMonsterInfo
	{
		public string[] MonsterNames = new string[0];
		public int[] PathIds = new int[0];
		public int[] BrainIds = new int[0];
		public int SpawnCount = 1;
		public float SpawnTime;
		public float NextTime;
		public int MonsterLv = 1;
		public int DropId;
		public PathType PathType;
		public float[] Position = new float[3];

		public Vector3 GetPosition()
		{
			return new Vector3(Position[0], Position[1], Position[2]);
		}

		public int GetSpawnMonsterPathId(string monsterName)
		{
			return ValueOf(PathIds, monsterName);
		}

		public int GetSpawnMonsterBrainId(string monsterName)
		{
			return ValueOf(BrainIds, monsterName);
		}

		int ValueOf(int[] values, string monsterName)
		{
			int i = System.Array.IndexOf(MonsterNames, monsterName);
			return (i >= 0 && i < values.Length) ? values[i] : 0;
		}
	}
}
