/*
 * Plays whole tower-defence games and checks the waves, the guard area and the game's end. The
 * constructor clears the static monster, target and difficulty state and the shared Netbase
 * connection, and Start builds the scene, runs 0.2 s of frames and logs the group in. PressG
 * starts a wave and m_Scene.Run advances time. KillAll and direct guard triggers produce kills and
 * crossings. Outcomes are read from the GUI singletons, from the console text captured by Logged,
 * or, online, from the last message of each name the GameServer received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using StaticData;
using Xunit;

// The waves and the guard area in the example's tower-defence scene.
public class TowerDefenceTests : IDisposable
{
	TowerDefenceScene m_Scene;
	GameServer m_Server;

	public TowerDefenceTests()
	{
		Engine.Reset();
		// These lists are static and would still hold the previous test's spawners and guard
		// points.
		MonsterSpawn.Instances.Clear();
		MonsterTargetPosition.insts.Clear();
		MonsterSpawnTF.m_DifficultyMode = GameValueDefine.PVE_DIFFICULTY_MODE.EASY;
		SpawnPlayerInGroup.m_GKeyDown = true;
		Netbase.Singleton.Disconnect();
		Netbase.Singleton.m_IsSingleMode = false;
	}

	// Other tests expect the stand-alone mode.
	public void Dispose()
	{
		ConfigSingle.stand_alone = true;
		Netbase.Singleton.Disconnect();
	}

	// The program's start: the scene, its first frames and the group login (online: with the server stand-in).
	MonsterSpawnTF Start(bool online = false)
	{
		m_Scene = TowerDefenceScene.Build();
		if (online)
		{
			// Stand-alone mode is switched off before connecting, so the scene's first frames
			// already run online.
			ConfigSingle.stand_alone = false;
			Netbase.Singleton.Connect(m_Server = new GameServer());
		}
		m_Scene.Run(0.2f);
		// Login comes after the first frames have run.
		SpawnPlayerInGroup.Instance.LoginGroup();
		return m_Scene.spawner.GetComponent<MonsterSpawnTF>();
	}

	void PressG()
	{
		// The G key is down for one frame and is released without another frame.
		Input.SetKey(KeyCode.G, true);
		m_Scene.Run(0.02f);
		Input.SetKey(KeyCode.G, false);
	}

	static MonsterAttribute[] Monsters()
	{
		// Sorting by objid gives spawn order, so index 0 is the first monster spawned.
		return Object.FindObjectsOfType<MonsterAttribute>().OrderBy(m => m.m_Player.objid).ToArray();
	}

	void KillAll()
	{
		foreach (MonsterAttribute m in Monsters())
			m.OnHurtHP(10000, null, SkillHitAttribute.SHA_Nature, true, false);
		m_Scene.Run(0.02f);
	}

	ServerMessage Sent(string name)
	{
		// Unlike a single-match lookup, repeats are allowed: the latest one counts, or null if
		// none was sent.
		return m_Server.Received.LastOrDefault(m => m.name == name);
	}

	[Fact]
	public void StartMakesTheWave_KillsBringTheNextWave_LastWaveKillsEndTheGame()
	{
		MonsterSpawnTF spawn = Start();
		int notices = 0;
		SpawnPlayerInGroup.Instance.OnNoticeSpawnNextWave += (mode, time, wave, d) => notices++;
		PressG();
		m_Scene.Run(1.1f);
		MonsterAttribute[] ms = Monsters();
		// Wave one is a warrior then an archer, each with its own brain type, born near (0,0,30)
		// and walking path 0 toward the guard.
		Assert.Equal(new[] { MonsterPrefabID.MA_Warrior, MonsterPrefabID.MA_Archer }, ms.Select(m => m.m_MonsterPrefabID));
		Assert.IsType<Behave_SW_FollowAttack>(ms[0].GetComponent<MonsterBrain>());
		Assert.IsType<Behave_SW_HitAndRun>(ms[1].GetComponent<MonsterBrain>());
		foreach (MonsterAttribute m in ms)
		{
			MonsterBrain b = m.GetComponent<MonsterBrain>();
			Assert.Equal(new Vector3(0, 0, 30), b.m_BornPos);
			Assert.True(Vector3.Distance(m.transform.position, b.m_BornPos) < 3);
			Assert.Same(spawn.m_PointPath[0], b.m_Path);
			Assert.Equal(m_Scene.guard.transform, b.m_Target);
		}
		MonsterBrain w = ms[0].GetComponent<MonsterBrain>();
		Assert.Equal(new float[] { 8, 5, 2, 12 }, new[] { w.m_ViewRange, w.m_HelpRange, w.m_FightRange, w.m_MaxFollowDis });
		Assert.Equal(2, MonsterSpawn.getMonsterGroup().GetAliveMonster());

		m_Scene.Run(11f);// the wave's spawn ends: its notice carries the next wave and its time
		Assert.Equal(1, notices);
		Assert.Equal(2, Monsters().Length);
		KillAll();// all killed before the last wave: the next-wave notice, and the wave 10 s after its end
		Assert.Equal(2, notices);
		// 9.5 s after the kills the next wave has not appeared; 3 s more brings it.
		m_Scene.Run(9.5f);
		Assert.Empty(Monsters());
		m_Scene.Run(3f);
		Assert.Equal(new[] { MonsterPrefabID.MA_Warrior, MonsterPrefabID.MA_Warrior }, Monsters().Select(m => m.m_MonsterPrefabID));
		Assert.False(warGUIcentre.Instance.m_GameOver);
		KillAll();
		Assert.True(warGUIcentre.Instance.m_GameOver);
		Assert.Equal(0, warGUIcentre.Instance.m_GameOverResult);
		// The kills are listed as prefab ids in kill order: warrior 1, archer 2, then the two
		// warriors of the last wave.
		Assert.Equal("1,2,1,1", warGUIcentre.Instance.m_KilledMonsterIDs);
	}

	[Fact]
	public void GuardAreaHealsRoles_CrossingMonstersCostGuardHp_ZeroEndsTheGameOnce()
	{
		Start();
		RoleAttribute player = m_Scene.player.GetComponent<RoleAttribute>();
		player.HPCur = 50;
		player.MPCur = 40;
		m_Scene.Run(1f);// one tick: a rate below 1 is that part of the maximum
		// HP 50 and MP 40 each gain 20.
		Assert.Equal(new float[] { 70, 60 }, new[] { player.HPCur, player.MPCur });
		Assert.False(warGUIStarting.Instance.m_HeroSelectButton);
		m_Scene.Run(2f);
		// The hero-select button turns on after 3 s in the area.
		Assert.True(warGUIStarting.Instance.m_HeroSelectButton);
		// another player's role healing after the local one leaves the button as the local one sets it
		GameObject other = new GameObject("Other", typeof(BoxCollider));
		other.AddComponent<RoleAttribute>().SetPlayer(new PlayerInfo { objid = RoleInfo.AllocateRoleID() });
		m_Scene.guard.SendMessage("OnTriggerEnter", other.collider);
		m_Scene.Run(1f);
		Assert.True(warGUIStarting.Instance.m_HeroSelectButton);

		PressG();
		m_Scene.Run(1.1f);
		MonsterAttribute[] ms = Monsters();
		m_Scene.guard.SendMessage("OnTriggerEnter", ms[0].collider);
		// A crossing costs the guard 10 of its 100, in both GUIs.
		Assert.Equal(90, warGUIcentre.Instance._watchmenHpCurValue);
		Assert.Equal(90, warGUIPveTc.Instance.m_defendSchedule.m_GuardHP);
		// Set to 5, the next 10-point crossing brings the guard to 0.
		warGUIcentre.Instance._watchmenHpCurValue = 5;
		string log = Logged(() =>
		{
			m_Scene.guard.SendMessage("OnTriggerEnter", ms[1].collider);
			m_Scene.guard.GetComponent<MonsterTargetPosition>().UpdateGuardHP(0, 100);
		});
		// 0 is reached by the crossing; a later update does not end the game again
		Assert.Equal(2, log.Split("PveGameOver result 1").Length);
		Assert.Equal(2, log.Split("LogBattleFailed").Length);
		Assert.Equal(0, warGUIcentre.Instance._watchmenHpCurValue);
		m_Scene.Run(0.02f);
		// After the loss the remaining monsters are gone.
		Assert.Empty(Monsters());
	}

	// The game's log while the action runs.
	static string Logged(Action action)
	{
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(stdout);
		}
		return log.ToString();
	}

	// Through the first wave to the last wave's monsters.
	MonsterAttribute[] LastWave()
	{
		Start();
		PressG();
		// 12.1 s lets wave one finish spawning; after the kills, 12.5 s covers the gap and the
		// last wave's spawn.
		m_Scene.Run(12.1f);
		KillAll();
		m_Scene.Run(12.5f);
		return Monsters();
	}

	[Fact]
	public void LastMonsterCrossing_EndsTheGameOnce_WithTheGuardHpAfterTheCrossing()
	{
		MonsterAttribute[] ms = LastWave();
		ms[0].OnHurtHP(10000, null, SkillHitAttribute.SHA_Nature, true, false);
		string log = Logged(() =>
		{
			m_Scene.guard.SendMessage("OnTriggerEnter", ms[1].collider);
			m_Scene.Run(0.1f);
		});
		Assert.Equal(2, log.Split("PveGameOver").Length);
		// The crossing takes the guard to 90, and it is the last monster, so the game ends with
		// the guard at 90.
		Assert.Contains("PveGameOver result 0 guard 90 ", log);
		// The crossing monster is not listed as killed.
		Assert.Equal("1,2,1", warGUIcentre.Instance.m_KilledMonsterIDs);
	}

	[Fact]
	public void GuardAtZero_EndsTheGameAsALoss_LaterDeathsAndCrossingsAddNone()
	{
		MonsterAttribute[] ms = LastWave();
		warGUIcentre.Instance._watchmenHpCurValue = 5;
		string log = Logged(() =>
		{
			m_Scene.guard.SendMessage("OnTriggerEnter", ms[0].collider);
			m_Scene.Run(0.1f);
			// The second crossing comes after the guard reached 0 and adds no second game over.
			m_Scene.guard.SendMessage("OnTriggerEnter", ms[1].collider);
			m_Scene.Run(0.1f);
		});
		Assert.Empty(Monsters());
		Assert.Equal(2, log.Split("PveGameOver").Length);
		Assert.Equal(1, warGUIcentre.Instance.m_GameOverResult);
	}

	[Fact]
	public void GuardArea_FlatRateHeals_UntilTheRoleLeaves()
	{
		Start();
		// A rate of 5 or more is a flat amount per second: 50 becomes 55.
		m_Scene.guard.GetComponent<MonsterTargetPosition>().m_ResumeHPPerSec = 5;
		RoleAttribute player = m_Scene.player.GetComponent<RoleAttribute>();
		player.HPCur = 50;
		m_Scene.Run(1f);
		Assert.Equal(55, player.HPCur);
		// z 20 is outside the area, so healing stops.
		m_Scene.player.transform.position = new Vector3(0, 0, 20);
		m_Scene.Run(2f);
		Assert.Equal(55, player.HPCur);
	}

	[Theory]
	[InlineData("EASY", 1f)]
	[InlineData("NORMAL", 1.2f)]
	[InlineData("HARD", 1.5f)]
	[InlineData("NONE", 1f)]
	public void GetDifficultyModeUpgrade_ScalesByMode(string mode, float upgrade)
	{
		// NONE falls back to the EASY factor of 1.
		Assert.Equal(upgrade, MonsterSpawnTF.GetDifficultyModeUpgrade(mode));
	}

	[Fact]
	public void IsCanSpawn_NeedsNoSpawnInProgressAndNoLivingMonster()
	{
		MonsterSpawnTF spawn = Start();
		// With no group yet, a spawn is allowed.
		Assert.True(spawn.IsCanSpawn(1));// no group yet
		PressG();
		m_Scene.Run(12.2f);
		Assert.False(spawn.IsCanSpawn(1));// living monsters
		KillAll();
		Assert.True(spawn.IsCanSpawn(1));
		PressG();
		// The kills come right after the start, while the wave is still spawning, so no new spawn
		// is allowed.
		KillAll();
		Assert.False(spawn.IsCanSpawn(1));// a wave spawning
	}

	[Fact]
	public void MonsterIdList_SkipsPrefabsWithoutAttribute_AndRepeats()
	{
		MonsterSpawnTF spawn = Start();
		GameObject w = spawn.GetMonsterPrefabWithName("MA_Warrior");
		spawn.m_MonsterPrefab = new[] { w, new GameObject("Tree"), spawn.GetMonsterPrefabWithName("MA_Archer"), w, spawn.GetMonsterPrefabWithName("MA_Archer_Fly") };
		// The Tree has no MonsterAttribute and is skipped, and the second warrior adds no new id.
		Assert.Equal(new[] { 1, 2, 3 }, spawn.MonsterIdList().Cast<int>());
	}

	[Fact]
	public void GroupGuardHp_CarriesTheFraction_AndStopsAtZero()
	{
		Start();
		PressG();
		MonsterGroup g = MonsterSpawn.getMonsterGroup(1);
		g.guardFloatEnd = 0.5f;
		// The carried 0.5 plus 1.7 is 2.2: 2 whole points come off 100, and 0.2 is carried to the
		// next update.
		MonsterTargetPosition.Instance.UpdateGuardHP(1, 1.7f, 0);
		Assert.Equal(98, g.guardHPBase);
		Assert.Equal(0.2f, g.guardFloatEnd, 4);
		// A loss larger than what is left stops at 0.
		MonsterTargetPosition.Instance.UpdateGuardHP(1, 200f, 0);
		Assert.Equal(0, g.guardHPBase);
	}

	[Fact]
	public void PlayerDisconnected_LastPlayerDisbandsTheGroup_TrapsOfAGoneGroupGo()
	{
		MonsterSpawnTF spawn = Start(true);
		TrapGridComponent grid = m_Scene.spawner.AddComponent<TrapGridComponent>();
		GameObject trap1 = new GameObject("Trap1"), trap7 = new GameObject("Trap7");
		// Traps are kept per group id; group 7 has no monster group.
		grid.m_GroupTraps[1] = new List<GameObject> { trap1 };
		grid.m_GroupTraps[7] = new List<GameObject> { trap7 };
		spawn.m_TrapGirds = new[] { grid };
		int sp = SpawnPlayerInGroup.Instance.m_ObjID;
		m_Server.Send(sp, "RPC_StartSpawnMonster");
		MonsterGroup group = MonsterSpawn.getMonsterGroup(1);
		PlayerInfo other = new PlayerInfo { objid = RoleInfo.AllocateRoleID(), m_GroupID = 1 };
		PlayerInfo lone = new PlayerInfo { objid = RoleInfo.AllocateRoleID(), m_GroupID = 7 };
		RoleInfo.AddInRoleList(other);
		RoleInfo.AddInRoleList(lone);
		group.m_PlayerList.Add(other);
		// A group member leaving keeps the group; a player whose group has none gets its traps
		// destroyed.
		m_Server.Send(sp, "RPC_PlayerDisconnected", other.objid);
		m_Server.Send(sp, "RPC_PlayerDisconnected", lone.objid);
		m_Scene.Run(0.02f);
		Assert.Same(group, MonsterSpawn.getMonsterGroup(1));
		Assert.Single(Monsters());
		// Destroyed objects test false, so this checks that trap1 survived and trap7 is gone.
		Assert.True(trap1 && !trap7);
		// When the local player leaves, the group disbands, and its monsters and traps go with it.
		m_Server.Send(sp, "RPC_PlayerDisconnected", RoleInfo.SelfObjID);
		m_Scene.Run(0.02f);
		Assert.Null(MonsterSpawn.getMonsterGroup(1));
		Assert.Empty(Monsters());
		Assert.False(trap1);
	}

	[Fact]
	public void Online_LoginDifficultyAndStartGoThroughTheServer()
	{
		MonsterSpawnTF spawn = Start(true);
		int sp = SpawnPlayerInGroup.Instance.m_ObjID, pid = RoleInfo.SelfObjID;
		Assert.Equal(new object[] { pid }, Sent("RPC_LoginGroup").args);
		m_Server.Send(sp, "RPC_LoginGroupOk");
		m_Scene.Run(0.2f);
		// Once the login is confirmed, the spawner asks the server for the difficulty.
		Assert.Equal(spawn.m_ObjID, Sent("RPC_GetDifficultyMode").objid);
		Assert.NotEqual("2", warGUIPveTc.Instance.m_allWave.text);
		m_Server.Send(sp, "RPC_GetDifficultyMode", 0);
		// Only the reply sets the total wave count shown.
		Assert.Equal("2", warGUIPveTc.Instance.m_allWave.text);
		PressG();
		Assert.Equal(new object[] { pid }, Sent("RPC_StartSpawnMonster").args);
		Assert.Empty(Monsters());
		// Pressing G only asks the server; the first monster appears only on the server's start
		// reply.
		m_Server.Send(sp, "RPC_StartSpawnMonster");
		Assert.Single(Monsters());
	}

	[Fact]
	public void Online_WaveNoticeAndGameOverGoToTheServer()
	{
		Start(true);
		int sp = SpawnPlayerInGroup.Instance.m_ObjID, pid = RoleInfo.SelfObjID;
		m_Server.Send(sp, "RPC_StartSpawnMonster");
		m_Scene.Run(12.2f);
		KillAll();
		Assert.Equal(new object[] { pid, 0, 1, 0 }, Sent("RPC_NoticeSpawnNextWave").args);
		m_Scene.Run(10.2f);
		// Online, the client does not start the next wave after the gap.
		Assert.Empty(Monsters());// online the next wave waits for the server
		m_Server.Send(sp, "RPC_StartSpawnMonster");
		m_Scene.Run(3f);
		KillAll();
		// The server gets the guard HP and the kill list, while the local GUI is not set to game
		// over.
		Assert.Equal(new object[] { pid, 100, 0, "1,2,1,1" }, Sent("RPC_SendGameOver").args);
		Assert.False(warGUIcentre.Instance.m_GameOver);
	}

	[Fact]
	public void GuardArea_Online_EntryCrossingAndExitGoToTheServer()
	{
		Start(true);
		int pid = RoleInfo.SelfObjID;
		// The local player, standing in the guard area at start, is reported on entering.
		Assert.Equal(new object[] { 0, pid }, Sent("RPC_OnTriggerEnter").args);
		m_Server.Send(SpawnPlayerInGroup.Instance.m_ObjID, "RPC_StartSpawnMonster");
		MonsterAttribute m = Monsters()[0];
		m_Scene.guard.SendMessage("OnTriggerEnter", m.collider);
		Assert.Equal(new object[] { m.m_Player.objid }, Sent("RPC_OnMonsterCross").args);
		// A crossing is reported by the monster's objid and costs no guard HP locally.
		Assert.Equal(100, warGUIcentre.Instance._watchmenHpCurValue);
		m_Scene.player.transform.position = new Vector3(0, 0, 20);
		m_Scene.Run(0.02f);
		Assert.Equal(new object[] { 0, pid }, Sent("RPC_OnTriggerExit").args);
	}
}
