using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

// The props table (Data/props.json).
public class PropItemHelper
{
	static List<PropItem> ms_Props = JsonSerializer.Deserialize<List<PropItem>>(
		File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "props.json")), new JsonSerializerOptions { IncludeFields = true });

	// The prop with that id, or null.
	public static PropItem GetGamePropItem(int id)
	{
		return ms_Props.Find(p => p.id == id);
	}
}
