using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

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
				JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
				options.Converters.Add(new JsonStringEnumConverter());
				ms_Items = JsonSerializer.Deserialize<List<MonsterItem>>(
					File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "MonsterItem.json")), options);
			}
			return ms_Items.Find(item => item.id == id);
		}
	}
}
