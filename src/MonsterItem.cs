namespace Protocol
{
	// One monster kind of the monster table (Data/MonsterItem.json): its life, speed, the guard HP it
	// costs when it gets through, and its ranges.
	public class MonsterItem
	{
		public StaticData.MonsterPrefabID id;
		public float hp;
		public float hpPerLv;
		public float moveSpeed;
		public float reduceHp;
		public float viewRange;
		public float helpRange;
		public float fightRange;
		public float maxFollowDis;
	}
}
