using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

// The tip texts by key (Data/tips.json).
public class GameTip
{
	static Dictionary<string, string> ms_Tips = JsonSerializer.Deserialize<Dictionary<string, string>>(
		File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "tips.json")));

	// The text for key, or the key itself when the table has none.
	public static string GetTip(string key)
	{
		string tip;
		return ms_Tips.TryGetValue(key, out tip) ? tip : key;
	}
}
