/*
 * Reads the table from the data file on the first lookup only and keeps it in a static list. Each
 * lookup returns the first entry with that id, or the type's default when none matches.
 */
using System.Collections.Generic;

namespace Protocol
{
	// The monster table (Data/MonsterItem.json).
	public class MonsterInfoHelper
	{
		static List<MonsterItem> ms_Items;

		public static MonsterItem GetMonsterItem(StaticData.MonsterPrefabID id)
		{
			if (ms_Items == null)
			{
				ms_Items = DataFile.Load<List<MonsterItem>>("MonsterItem.json");
			}
			return ms_Items.Find(item => item.id == id);
		}
	}
}
