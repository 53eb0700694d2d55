using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

// The drops table (Data/drops.json).
public class Drop
{
	static List<DropItem> ms_Drops = JsonSerializer.Deserialize<List<DropItem>>(
		File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "drops.json")), new JsonSerializerOptions { IncludeFields = true });

	// Every entry that can drop at that difficulty.
	public static List<DropItem> GetAllCanDropItemList(int hard)
	{
		return ms_Drops.FindAll(d => d.hard <= hard);
	}
}
