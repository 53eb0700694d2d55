namespace GameProtocol
{
	// A player's seat in a room, as the server describes it.
	public class RoomPlayerInfo
	{
	}
}
