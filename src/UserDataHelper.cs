// Holds the logged-in user's data.
public class UserDataHelper
{
	static LobbyUserInfo ms_PrivateUserData = new LobbyUserInfo();

	public static LobbyUserInfo GetPrivateUserData()
	{
		return ms_PrivateUserData;
	}
}
