using UnityEngine;

/// <summary>
/// The network client: the game mode of this session and the connection to the game server.
/// </summary>
public class Netbase
{
	public static Netbase Singleton = new Netbase();
	public bool m_IsSingleMode = false;//单人游戏
	public int m_MapID;
	public GameValueDefine.PVP_PVE m_IsPvPMode = GameValueDefine.PVP_PVE.PVE;
	GameServer m_Server;

	public void Connect(GameServer server)
	{
		m_Server = server;
		server.Client = ObjectExtend.Dispatch;
	}

	public void Disconnect()
	{
		if (m_Server != null)
		{
			m_Server.Client = null;
			m_Server = null;
		}
	}

	public static bool IsConnected()
	{
		return Singleton.m_Server != null;
	}

	// In stand-alone mode, or without a connection, nothing is sent.
	public void SendRPC(int objid, string name, RPCMode mode, object[] args)
	{
		if (ConfigSingle.stand_alone || m_Server == null)
		{
			return;
		}
		m_Server.Receive(objid, name, mode, args);
	}
}
