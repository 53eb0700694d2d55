// Event keys of the lobby screens.
public class LobbyEnum
{
	public enum LOBBY_MAP
	{
		SELECT_MAP,
		PVE_OPEN_MAP_EFFECT,
	}

	public enum LOBBY_ROOM
	{
		START_ERROR,
		QUICK_JOIN_ERROR,
	}
}
