using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

// The maps table (Data/maps.json), one list for each game type.
public class MapInfoHelper
{
	static Dictionary<string, List<MapInfo>> ms_Maps = JsonSerializer.Deserialize<Dictionary<string, List<MapInfo>>>(
		File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "maps.json")), new JsonSerializerOptions { IncludeFields = true });

	public static List<MapInfo> GetMapInfoList(GameValueDefine.PVP_PVE type)
	{
		return ms_Maps[type.ToString()];
	}

	public static MapInfo GetMapInfo(GameValueDefine.PVP_PVE type, int id)
	{
		return GetMapInfoList(type).Find(m => m.id == id);
	}
}
