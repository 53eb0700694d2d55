using UnityEngine;
using StaticData;
using Xunit;

// Jobs J8 (AI companion), J9 (automaton sync), J10 (arrow tip).
public class CharacterTests
{
	public CharacterTests()
	{
		Engine.Reset();
		ConfigSingle.stand_alone = true;
		Netbase.Singleton.Disconnect();
		RoleInfo.SelfObjID = -1;
	}

	static GameObject Role(string name, Vector3 pos, PlayerCamp.playerCamp camp)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<SphereCollider>();
		go.AddComponent<CharacterOperateDriving>();
		RoleAttribute ra = go.AddComponent<RoleAttribute>();
		PlayerInfo info = new PlayerInfo();
		info.objid = RoleInfo.AllocateRoleID();
		info.m_Camp = camp;
		ra.SetPlayer(info);
		return go;
	}

	// The scene of the program: the local player, patrol points and its AI companion with a default skill.
	static AIOfCharacter Companion(Vector3 pos, RoleAttributeBase master = null)
	{
		new GameObject("SpawnPlayerInGroup", typeof(SpawnPlayerInGroup));
		RoleInfo.SelfObjID = Role("Player", new Vector3(0, 0, -30), PlayerCamp.playerCamp.PC_Red).GetComponent<RoleAttribute>().m_Player.objid;
		PathingPoint pp = new GameObject("PathingPoint").AddComponent<PathingPoint>();
		pp.points.Add(new GameObject("P1"));
		pp.points[0].transform.position = new Vector3(-20, 0, 0);
		GameObject go = Role("Companion", pos, PlayerCamp.playerCamp.PC_Red);
		GameObject mesh = new GameObject("PlayerMesh");
		mesh.transform.parent = go.transform;
		new GameObject("LookAtX").transform.parent = mesh.transform;
		RS_StrongCleave skill = go.AddComponent<RS_StrongCleave>();
		skill.m_DefaultSkill = true;
		skill.m_ExpendMP = 5;
		go.AddComponent<RoleSkillControl>().m_MainSkillComponent = skill;
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.AddComponent<MessageForAI>();
		go.AddComponent<AutoFighting>();
		AIOfCharacter ai = go.AddComponent<AIOfCharacter>();
		if (master)
			ai.SetMaster(master, 5);
		Engine.Step(0.02f);
		return ai;
	}

	static RoleAttribute Enter(AIOfCharacter ai, Vector3 pos, PlayerCamp.playerCamp camp = PlayerCamp.playerCamp.PC_Monster)
	{
		GameObject e = Role("Enemy", pos, camp);
		ai.gameObject.SendMessage("OnTriggerEnter", e.GetComponent<Collider>());
		return e.GetComponent<RoleAttribute>();
	}

	static float Yaw(Vector3 from, Vector3 to)
	{
		to.y = from.y = 0;
		return Vector3.Angle(from, to);
	}

	[Fact]
	public void J8_CompanionFightsAnEnemyInItsSensorAndPatrolsAfterItsDeath()
	{
		AIOfCharacter ai = Companion(Vector3.zero);
		Engine.Run(4.5f);
		Assert.Equal(AIOfCharacter.Strategy.patrol, ai.CurrentDecision);
		Assert.True(ai.transform.position.x < -1);
		RoleAttribute enemy = Enter(ai, ai.transform.position + new Vector3(0, 0, 6));
		Engine.Run(5);
		Assert.Equal(AIOfCharacter.Strategy.fighting, ai.CurrentDecision);
		Assert.True(Yaw(ai.transform.FindChild("PlayerMesh").forward, enemy.transform.position - ai.transform.position) < 10);
		Assert.True(ai.role.MPCur < 100);
		enemy.OnHurtHP(1000, null, SkillHitAttribute.SHA_Physics, true, false);
		Engine.Run(1.5f);
		Assert.Equal(AIOfCharacter.Strategy.patrol, ai.CurrentDecision);
		Engine.Run(7);
		Assert.True(Vector3.Distance(ai.transform.position, PathingPoint.Points.points[0].transform.position) <= 3.01f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void J8_CompanionWithAMasterStaysAroundItAndDeathResetsItsState()
	{
		RoleAttributeBase master = Role("Master", new Vector3(20, 0, 0), PlayerCamp.playerCamp.PC_Red).GetComponent<RoleAttribute>();
		AIOfCharacter ai = Companion(Vector3.zero, master);
		Engine.Run(15);
		Assert.True(Vector3.Distance(ai.transform.position, master.transform.position) <= 5.01f);
		Enter(ai, ai.transform.position + new Vector3(3, 0, 0));
		Engine.Run(1.1f);
		Assert.Equal(AIOfCharacter.Strategy.fighting, ai.CurrentDecision);
		ai.role.OnHurtHP(1000, null, SkillHitAttribute.SHA_Physics, true, false);
		Engine.Run(1.1f);
		Assert.Equal(AIOfCharacter.Strategy.nul, ai.CurrentDecision);
		Assert.Empty(ai.EnemyInCollider);
	}

	// The current target is kept while it is within abandCurTargetDis (10), even with a nearer enemy.
	[Theory]
	[InlineData(8, true)]
	[InlineData(12, false)]
	public void J8_TargetIsKeptWhileVisibleAliveAndNear(float distance, bool kept)
	{
		AIOfCharacter ai = Companion(Vector3.zero);
		RoleAttribute first = Enter(ai, new Vector3(0, 0, 5));
		Engine.Run(1.1f);
		Assert.Equal(AIOfCharacter.Strategy.fighting, ai.CurrentDecision);
		RoleAttribute near = Enter(ai, ai.transform.position + new Vector3(1, 0, 0));
		first.transform.position = ai.transform.position + new Vector3(0, 0, distance);
		Assert.Same(kept ? first : near, ai.GetEnemy(ai.EnemyInCollider));
	}

	// Enemies 100 or farther and dead ones are not chosen; destroyed entries leave the list; friends
	// go to FriendInCollider; a sensor exit forgets the role.
	[Fact]
	public void J8_SensorListsAndEnemyChoice()
	{
		AIOfCharacter ai = Companion(Vector3.zero);
		RoleAttribute far = Enter(ai, new Vector3(100, 0, 0));
		RoleAttribute dead = Enter(ai, new Vector3(2, 0, 0));
		dead.OnHurtHP(1000, null, SkillHitAttribute.SHA_Physics, true, false);
		RoleAttribute gone = Enter(ai, new Vector3(3, 0, 0));
		RoleAttribute friend = Enter(ai, new Vector3(4, 0, 0), PlayerCamp.playerCamp.PC_Red);
		Object.Destroy(gone.gameObject);
		Engine.Run(2.1f);
		Assert.Equal(AIOfCharacter.Strategy.patrol, ai.CurrentDecision);
		Assert.Equal(new RoleAttributeBase[] { far, dead }, ai.EnemyInCollider);
		Assert.Equal(new RoleAttributeBase[] { friend }, ai.FriendInCollider);
		ai.gameObject.SendMessage("OnTriggerExit", friend.GetComponent<Collider>());
		Assert.Empty(ai.FriendInCollider);
		far.transform.position = ai.transform.position + new Vector3(99.9f, 0, 0);
		Assert.Same(far, ai.GetEnemy(ai.EnemyInCollider));
	}

	// mode indexes the _Mode arrays; a mode past their end keeps the current values.
	[Theory]
	[InlineData(1, 2f)]
	[InlineData(2, 3f)]
	public void J8_SetModeIndexesTheModeArrays(int mode, float expected)
	{
		AIOfCharacter ai = Companion(Vector3.zero);
		AutoFighting af = ai.GetComponent<AutoFighting>();
		ai.actInterval_Mode = ai.thinkInterval_Mode = ai.combatdistance_Mode = af.attackInterval_Mode = af.rotSpeed_Mode = new float[] { 1, 2 };
		ai.actInterval = ai.thinkInterval = ai.combatdistance = af.attackInterval = af.Rotspeed = 3;
		ai.SetMode(mode);
		af.SetMode(mode);
		Assert.Equal(new float[] { expected, expected, expected, expected, expected }, new float[] { ai.actInterval, ai.thinkInterval, ai.combatdistance, af.attackInterval, af.Rotspeed });
	}

	static GameServer Online()
	{
		ConfigSingle.stand_alone = false;
		GameServer server = new GameServer();
		Netbase.Singleton.Connect(server);
		return server;
	}

	static GameObject Automaton(Vector3 pos)
	{
		GameObject go = Role("Automaton", pos, PlayerCamp.playerCamp.PC_Red);
		new GameObject("PlayerMesh").transform.parent = go.transform;
		go.AddComponent<CharacterController>();
		go.AddComponent<AutomatonOperateDriving>();
		return go;
	}

	[Fact]
	public void J9_OwnerSendsItsTurnAndARemoteCopyEasesToTheReceivedValues()
	{
		GameServer server = Online();
		GameObject mine = Automaton(Vector3.zero);
		RoleInfo.SelfObjID = mine.GetComponent<RoleAttribute>().m_Player.objid;
		GameObject remote = Automaton(Vector3.zero);
		Engine.Step(0.02f);
		mine.transform.rotation = Quaternion.Euler(0, -30, 0);
		Engine.Step(0.02f);
		ServerMessage m = Assert.Single(server.Received);
		Assert.Equal(("RPC_OnDirectionInputChanged", RPCMode.Others, RoleInfo.SelfObjID), (m.name, m.mode, m.objid));
		Assert.InRange((int)m.args[0], -300001, -299990);
		server.Send(remote.GetComponent<RoleAttribute>().m_Player.objid, "RPC_OnDirectionInputChanged", m.args[0], new Vector3(10, 0, 0), Quaternion.identity);
		Engine.Step(0.02f);
		Assert.Equal(1f, remote.transform.position.x, 3);
		Engine.Run(2);
		Assert.Equal(10f, remote.transform.position.x, 2);
		Assert.True(Quaternion.Angle(remote.transform.FindChild("PlayerMesh").rotation, Quaternion.Euler(0, -30, 0)) < 0.1f);
		Assert.Single(server.Received);
	}

	[Fact]
	public void J9_TurnIsSentAtMostEvery02Seconds()
	{
		GameServer server = Online();
		GameObject mine = Automaton(Vector3.zero);
		RoleInfo.SelfObjID = mine.GetComponent<RoleAttribute>().m_Player.objid;
		for (int i = 1; i <= 15; i++)
		{
			mine.transform.rotation = Quaternion.Euler(0, i * 5, 0);
			Engine.Step(0.02f);
		}
		Assert.Equal(2, server.Received.Count);
	}

	[Fact]
	public void J10_ArrowTipIsHiddenUntilShownThenFacesItsTargetHorizontally()
	{
		GameObject player = Role("Player", Vector3.zero, PlayerCamp.playerCamp.PC_Red);
		GameObject arrow = new GameObject("ArrowTip");
		arrow.transform.parent = player.transform;
		arrow.transform.localPosition = new Vector3(0, 2, 0);
		RoleAttribute ra = player.GetComponent<RoleAttribute>();
		ra.m_ArrowTip = arrow.AddComponent<CharacterArrowTip>();
		Engine.Step(0.02f);
		Assert.False(arrow.activeSelf);
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(10, 7, 10);
		ra.m_ArrowTip.ShowArrow(true, target);
		Engine.Step(0.02f);
		Assert.True(arrow.activeSelf);
		Assert.True(Vector3.Angle(arrow.transform.forward, new Vector3(1, 0, 1)) < 0.1f);
		ra.m_ArrowTip.ShowArrow(true, new Vector3(-5, -3, 0));
		Engine.Step(0.02f);
		Assert.True(Vector3.Angle(arrow.transform.forward, Vector3.left) < 0.1f);
		ra.m_ArrowTip.ShowArrow(false);
		Assert.False(arrow.activeSelf);
	}
}
