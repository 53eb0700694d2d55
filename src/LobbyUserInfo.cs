using System.Collections.Generic;

// The logged-in user's data: guideId holds the bits of the completed guides (GameEnum.GuideID),
// unLockMap the unlocked maps by id, selectMap the last choice of each game type as { map id, difficulty }.
public class LobbyUserInfo
{
	public string nn_uid = string.Empty;
	public int guideId;
	public Dictionary<int, UnLockMapInfo> unLockMap = new Dictionary<int, UnLockMapInfo>();
	public Dictionary<GameValueDefine.PVP_PVE, string[]> selectMap = new Dictionary<GameValueDefine.PVP_PVE, string[]>
	{
		{ GameValueDefine.PVP_PVE.PVP, new string[] { "-1", "-1" } },
		{ GameValueDefine.PVP_PVE.PVE, new string[] { "-1", "-1" } },
		{ GameValueDefine.PVP_PVE.PVE_FB, new string[] { "-1", "-1" } },
	};

	// The unlock data of that map, or null while it is locked.
	public UnLockMapInfo GetUnLockMap(int mapId)
	{
		UnLockMapInfo info;
		return unLockMap.TryGetValue(mapId, out info) ? info : null;
	}

	public void SetSelectMap(GameValueDefine.PVP_PVE type, int mapId, int hard)
	{
		selectMap[type] = new string[] { mapId.ToString(), hard.ToString() };
	}

	public bool IsCompletedGuide(GameEnum.GuideID id)
	{
		return (guideId & (int)id) == (int)id;
	}
}
