using JALMENO.RPC;

// The instance room: created on the instance map the user just chose.
public class PveFBRoomInfoset
{
	public static void CreateRoom(int hard)
	{
		string[] select = UserDataHelper.GetPrivateUserData().selectMap[GameValueDefine.PVP_PVE.PVE_FB];
		RoomAction.SendCreateRoom(int.Parse(select[0]), hard, -1, -1, false, 1, (int)GameValueDefine.PVP_PVE.PVE_FB);
	}
}
