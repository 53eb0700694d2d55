using UnityEngine;

namespace JALMENO.RPC
{
	// The room requests the lobby sends to the server.
	public class RoomAction
	{
		public static void SendCreateRoom(int mapId, int difficulty, int roomId, int teamId, bool isPrivate, int playerNum, int gameType)
		{
			Netbase.Singleton.SendRPC(0, "RPC_CreateRoom", RPCMode.Server, new object[] { mapId, difficulty, roomId, teamId, isPrivate, playerNum, gameType });
		}
	}
}
