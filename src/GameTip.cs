using System.Collections.Generic;

// The tip texts by key (Data/tips.json).
public class GameTip
{
	static Dictionary<string, string> ms_Tips = DataFile.Load<Dictionary<string, string>>("tips.json");

	// The text for key, or the key itself when the table has none.
	public static string GetTip(string key)
	{
		string tip;
		return ms_Tips.TryGetValue(key, out tip) ? tip : key;
	}
}
