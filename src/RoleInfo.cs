using System.Collections.Generic;

/// <summary>
/// One role of the game (player or monster) by its object id, and the list of the roles known here.
/// </summary>
public class RoleInfo
{
	public static int SelfObjID = -1;//本地玩家的objid
	static int s_NextRoleID = 10000;
	static Dictionary<int, RoleInfo> s_RoleList = new Dictionary<int, RoleInfo>();

	public int objid;
	public int m_GroupID;
	public PlayerCamp.playerCamp m_Camp;
	public RoleAttributeBase m_RoleAttribute;

	public static int AllocateRoleID()
	{
		return s_NextRoleID++;
	}

	public static RoleInfo GetRoleInfo(int objid)
	{
		RoleInfo info;
		s_RoleList.TryGetValue(objid, out info);
		return info;
	}

	public static void AddInRoleList(RoleInfo info)
	{
		s_RoleList[info.objid] = info;
	}

	public static void DelInRoleList(RoleInfo info)
	{
		if (info != null && GetRoleInfo(info.objid) == info)
		{
			s_RoleList.Remove(info.objid);
		}
	}
}
