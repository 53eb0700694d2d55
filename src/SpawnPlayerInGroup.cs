/*
 * Each request method either calls the matching [RPC] handler directly when
 * ConfigSingle.stand_alone is set or sends it with this.RPC, so one handler path serves both
 * modes. Messages that arrive reach the handlers through ObjectExtend.Dispatch, which finds this
 * object by the objid registered in Awake. The handlers fan out to every MonsterSpawn in
 * MonsterSpawn.Instances and raise the events. Players are looked up in RoleInfo's list, so a
 * PlayerInfo must be added there before LoginGroup or the group queries can see it.
 */
using UnityEngine;
using System.Collections.Generic;

// The local player and the players of its group in the tower-defence game, and the game's messages:
// in stand-alone mode they are raised here, online they come from the server.
public class SpawnPlayerInGroup : MonoBehaviour
{
	public delegate void EventStartSpawnMonster();
	public delegate void EventOnNetWorkLoginGroupOk();
	public delegate void EventNoticeSpawnNextWave(GameValueDefine.PVP_PVE gMode, int time, int wave, int difficultyMode);
	public delegate void EventOnGetDifficultyMode(int mode);
	public event EventStartSpawnMonster OnStartSpawnMonster;
	public event EventOnNetWorkLoginGroupOk OnNetWorkLoginGroupOk;
	public event EventNoticeSpawnNextWave OnNoticeSpawnNextWave;
	public event EventOnGetDifficultyMode OnGetDifficultyMode;

	/// <summary>
	/// Set in Awake, so the last instance to wake is the one reached.
	/// </summary>
	public static SpawnPlayerInGroup Instance;
	/// <summary>
	/// Static, so it holds across scenes; Update reads it every frame before checking the G key.
	/// </summary>
	public static bool m_GKeyDown = true;//G键可以刷怪

	public GameValueDefine.PVP_MODE m_GameMode = GameValueDefine.PVP_MODE.NORMAL;
	public List<PlayerInfo> m_PlayerList = new List<PlayerInfo>();
	public int m_Race;
	public int m_ObjID;

	void Awake()
	{
		Instance = this;
		// Registering under a fresh id from RoleInfo's counter lets ObjectExtend.RPC resolve this
		// object's id for sending and lets Dispatch deliver incoming messages to the [RPC] methods
		// below.
		m_ObjID = RoleInfo.AllocateRoleID();
		ObjectExtend.RegObject(gameObject, m_ObjID);
	}

	void Update()
	{
		if (m_GKeyDown && Input.GetKeyDown(KeyCode.G))
			StartSpawnMonster();
	}

	public GameValueDefine.PVP_MODE GetGameMode()
	{
		return m_GameMode;
	}

	public int GetLocalPlayer()
	{
		return RoleInfo.SelfObjID;
	}

	public PlayerInfo GetLocalPlayerInfo()
	{
		return RoleInfo.GetRoleInfo(RoleInfo.SelfObjID) as PlayerInfo;
	}

	// The players in the same group as the given player.
	public List<PlayerInfo> GetPlayerInfosInGroup(int player)
	{
		List<PlayerInfo> ret = new List<PlayerInfo>();
		// An unknown id, or a role that is not a PlayerInfo, gives an empty list; the asked player
		// appears only if it is itself in m_PlayerList.
		PlayerInfo info = RoleInfo.GetRoleInfo(player) as PlayerInfo;
		if (info != null)
		{
			foreach (PlayerInfo p in m_PlayerList)
			{
				if (p.m_GroupID == info.m_GroupID)
					ret.Add(p);
			}
		}
		return ret;
	}

	// The local player logs into its group.
	public void LoginGroup()
	{
		PlayerInfo player = GetLocalPlayerInfo();
		// The Contains check keeps repeat logins from adding the player twice; a failed lookup
		// adds nothing but the login still goes ahead.
		if (player != null && !m_PlayerList.Contains(player))
			m_PlayerList.Add(player);
		if (ConfigSingle.stand_alone)
		{
			RPC_LoginGroupOk();
			// Stand-alone answers itself in order: login ok first, then the difficulty from
			// MonsterSpawnTF.m_DifficultyMode.
			RPC_GetDifficultyMode((int)MonsterSpawnTF.m_DifficultyMode);
		}
		else
		{
			this.RPC("RPC_LoginGroup", RPCMode.Server, GetLocalPlayer());
		}
	}

	[RPC]
	void RPC_LoginGroupOk()
	{
		if (OnNetWorkLoginGroupOk != null)
			OnNetWorkLoginGroupOk();
	}

	[RPC]
	void RPC_GetDifficultyMode(int mode)
	{
		if (OnGetDifficultyMode != null)
			OnGetDifficultyMode(mode);
	}

	public void SelectRace(int race)
	{
		m_Race = race;
		if (!ConfigSingle.stand_alone)
			this.RPC("RPC_SelectRace", RPCMode.Server, GetLocalPlayer(), race);
	}

	// The G key: the local player asks for the next wave.
	public void StartSpawnMonster()
	{
		if (ConfigSingle.stand_alone)
		{
			RPC_StartSpawnMonster();
		}
		else
		{
			// Online nothing is sent from here; RPC_StartSpawnMonster and its event run only when
			// a message of that name is dispatched to this object.
			foreach (MonsterSpawn spawn in MonsterSpawn.Instances)
				spawn.StartSpawnMonster();
		}
	}

	// Spawning starts on this client.
	[RPC]
	void RPC_StartSpawnMonster()
	{
		foreach (MonsterSpawn spawn in MonsterSpawn.Instances)
			spawn.CltStartSpawnMonster();
		if (OnStartSpawnMonster != null)
			OnStartSpawnMonster();
	}

	public void NoticeSpawnNextWave(int time, int wave, int difficultyMode)
	{
		if (ConfigSingle.stand_alone)
			RPC_NoticeSpawnNextWave(time, wave, difficultyMode);
		else
			this.RPC("RPC_NoticeSpawnNextWave", RPCMode.Server, GetLocalPlayer(), time, wave, difficultyMode);
	}

	[RPC]
	void RPC_NoticeSpawnNextWave(int time, int wave, int difficultyMode)
	{
		foreach (MonsterSpawn spawn in MonsterSpawn.Instances)
			spawn.NoticeSpawnNextWave0(time, 0, wave, difficultyMode);
	}

	public void DoNoticeSpawnNextWave(GameValueDefine.PVP_PVE gMode, int time, int wave, int difficultyMode)
	{
		if (OnNoticeSpawnNextWave != null)
			OnNoticeSpawnNextWave(gMode, time, wave, difficultyMode);
	}

	[RPC]
	void RPC_PlayerDisconnected(int objid)
	{
		PlayerInfo player = RoleInfo.GetRoleInfo(objid) as PlayerInfo;
		// An unknown objid makes player null: Remove finds nothing and each spawn is passed null.
		m_PlayerList.Remove(player);
		foreach (MonsterSpawn spawn in MonsterSpawn.Instances)
			spawn.PlayerDisconnected(player);
	}

	// All waves are over: the result goes to the server, or shows here once in stand-alone mode (0 while the guard stands, 1 at 0).
	public void SendGameOver(int guardHP, int crystal, string killedMonsterIDs)
	{
		if (ConfigSingle.stand_alone)
		{
			// PveGameOver sets m_GameOver, so a second call in stand-alone mode does nothing.
			if (warGUIcentre.Instance.m_GameOver)
				return;
			warGUIcentre.Instance.PveGameOver(guardHP > 0 ? 0 : 1, guardHP, crystal, 0, 0, 0, 0, 0, 0, 0f,
				0, 0, 0f, Netbase.Singleton.m_MapID, (int)MonsterSpawnTF.m_DifficultyMode, 0, 0, killedMonsterIDs);
		}
		else
		{
			this.RPC("RPC_SendGameOver", RPCMode.Server, GetLocalPlayer(), guardHP, crystal, killedMonsterIDs);
		}
	}
}
