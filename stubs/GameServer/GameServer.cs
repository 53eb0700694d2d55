// Stand-in for the game server: records each message the client sends and sends messages to the client's objects as the real server would. It computes no game result.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerMessage
{
	public int objid;
	public string name;
	public RPCMode mode;
	public object[] args;
}

public class GameServer
{
	public List<ServerMessage> Received = new List<ServerMessage>();
	public Action<int, string, object[]> Client;

	public void Receive(int objid, string name, RPCMode mode, object[] args)
	{
		Received.Add(new ServerMessage { objid = objid, name = name, mode = mode, args = args });
	}

	public void Send(int objid, string name, params object[] args)
	{
		if (Client != null) Client(objid, name, args);
	}
}
