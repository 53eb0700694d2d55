using System.Collections.Generic;

// The maps table (Data/maps.json), one list for each game type.
public class MapInfoHelper
{
	static Dictionary<string, List<MapInfo>> ms_Maps = DataFile.Load<Dictionary<string, List<MapInfo>>>("maps.json");

	public static List<MapInfo> GetMapInfoList(GameValueDefine.PVP_PVE type)
	{
		return ms_Maps[type.ToString()];
	}

	public static MapInfo GetMapInfo(GameValueDefine.PVP_PVE type, int id)
	{
		return GetMapInfoList(type).Find(m => m.id == id);
	}
}
