/*
 * Runs the AI companion, the online turn sync of AutomatonOperateDriving, and CharacterArrowTip
 * through simulated frames. Helpers build roles with registered attributes and a scene with the
 * local player, a patrol point and a companion. Sensor events are fed by sending OnTriggerEnter
 * and OnTriggerExit messages rather than by moving colliders. The constructor resets Engine and
 * goes offline with no local player, so each test starts alone. Online switches to a GameServer
 * that records outgoing RPCs and can deliver incoming ones.
 */
using UnityEngine;
using StaticData;
using Xunit;

// The AI companion, the automaton sync and the arrow tip.
public class CharacterTests
{
	public CharacterTests()
	{
		Engine.Reset();
		ConfigSingle.stand_alone = true;
		Netbase.Singleton.Disconnect();
		// SelfObjID is reset to -1 so no role from an earlier test is taken as the local player.
		// Companion and Online assign it again.
		RoleInfo.SelfObjID = -1;
	}

	// A role as the game makes it: its attributes registered under a new objid (monsters are MonsterAttribute).
	static RoleAttributeBase Role(string name, Vector3 pos, PlayerCamp.playerCamp camp)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<SphereCollider>();
		bool monster = camp == PlayerCamp.playerCamp.PC_Monster;
		RoleAttributeBase ra = monster ? go.AddComponent<MonsterAttribute>() : go.AddComponent<RoleAttribute>();
		RoleInfo info = monster ? new MonsterInfo() : new PlayerInfo();
		// Each role gets a fresh objid from AllocateRoleID, so the several roles in one test never
		// share an id.
		info.objid = RoleInfo.AllocateRoleID();
		info.m_Camp = camp;
		ra.SetPlayer(info);
		return ra;
	}

	// The program's scene: the local player, a patrol point and an AI companion with its default skill.
	static AIOfCharacter Companion(RoleAttributeBase master = null)
	{
		new GameObject("SpawnPlayerInGroup", typeof(SpawnPlayerInGroup));
		// The local player stands at z -30, away from the companion at the origin and the patrol
		// point at x -20.
		RoleInfo.SelfObjID = Role("Player", new Vector3(0, 0, -30), PlayerCamp.playerCamp.PC_Red).m_Player.objid;
		PathingPoint pp = new GameObject("PathingPoint").AddComponent<PathingPoint>();
		pp.points.Add(new GameObject("P1"));
		pp.points[0].transform.position = new Vector3(-20, 0, 0);
		GameObject go = Role("Companion", Vector3.zero, PlayerCamp.playerCamp.PC_Red).gameObject;
		// PlayerMesh, with a LookAtX child, is the transform whose forward the tests read to see
		// where the companion faces.
		Transform mesh = new GameObject("PlayerMesh").transform;
		mesh.parent = go.transform;
		new GameObject("LookAtX").transform.parent = mesh;
		go.AddComponent<CharacterOperateDriving>();
		RS_StrongCleave skill = go.AddComponent<RS_StrongCleave>();
		skill.m_DefaultSkill = true;
		skill.m_ExpendMP = 5;
		// The main skill is the default RS_StrongCleave costing 5 MP, so any drop in MPCur shows
		// that the skill fired.
		go.AddComponent<RoleSkillControl>().m_MainSkillComponent = skill;
		// This trigger collider is the companion's sensor. Enter and the OnTriggerExit message
		// stand in for the engine's overlap events.
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.AddComponent<MessageForAI>();
		go.AddComponent<AutoFighting>();
		AIOfCharacter ai = go.AddComponent<AIOfCharacter>();
		if (master)
			ai.SetMaster(master, 5);
		// One 0.02 s step lets the new components start before the test runs time.
		Engine.Step(0.02f);
		return ai;
	}

	// A role comes near: the engine's trigger event reaches the companion's sensor.
	static RoleAttributeBase Enter(AIOfCharacter ai, Vector3 offset, PlayerCamp.playerCamp camp = PlayerCamp.playerCamp.PC_Monster)
	{
		RoleAttributeBase e = Role("Other", ai.transform.position + offset, camp);
		// SendMessage calls OnTriggerEnter on every component of the companion that has it, as an
		// engine overlap would.
		ai.gameObject.SendMessage("OnTriggerEnter", e.GetComponent<Collider>());
		return e;
	}

	static void Kill(RoleAttributeBase role)
	{
		// Deals 1000 physics damage through OnHurtHP. The tests treat the role as dead from then
		// on.
		role.OnHurtHP(1000, null, SkillHitAttribute.SHA_Physics, true, false);
	}

	static float Yaw(Vector3 from, Vector3 to)
	{
		// Height is dropped so only the horizontal angle counts. For example, (1,0,0) against
		// (1,5,0) gives 0 here rather than about 79 degrees.
		to.y = from.y = 0;
		return Vector3.Angle(from, to);
	}

	[Fact]
	public void CompanionFightsAnEnemyInItsSensorAndPatrolsAfterItsDeath()
	{
		AIOfCharacter ai = Companion();
		// With no enemy for 4.5 s the companion patrols, heading toward the point at x -20, so its
		// x falls below -1.
		Engine.Run(4.5f);
		Assert.Equal(AIOfCharacter.Strategy.patrol, ai.CurrentDecision);
		Assert.True(ai.transform.position.x < -1);
		RoleAttributeBase enemy = Enter(ai, new Vector3(0, 0, 6));
		Engine.Run(5);
		Assert.Equal(AIOfCharacter.Strategy.fighting, ai.CurrentDecision);
		// The companion turns to within 10 degrees of the enemy, measured in the horizontal plane.
		Assert.True(Yaw(ai.transform.Find("PlayerMesh").forward, enemy.transform.position - ai.transform.position) < 10);
		Assert.True(ai.role.MPCur < 100); // its default skill fired through RoleSkillControl
		Kill(enemy);
		Engine.Run(1.5f);
		Assert.Equal(AIOfCharacter.Strategy.patrol, ai.CurrentDecision);
		Engine.Run(7);
		// After 7 s of patrol the companion has come within 3.01 of the patrol point.
		Assert.True(Vector3.Distance(ai.transform.position, PathingPoint.Points.points[0].transform.position) <= 3.01f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CompanionWithAMasterStaysAroundItAndDeathResetsItsState()
	{
		RoleAttributeBase master = Role("Master", new Vector3(20, 0, 0), PlayerCamp.playerCamp.PC_Red);
		AIOfCharacter ai = Companion(master);
		Engine.Run(15);
		// The master stands at x 20. In 15 s the companion settles within the distance of 5 given
		// to SetMaster.
		Assert.True(Vector3.Distance(ai.transform.position, master.transform.position) <= 5.01f);
		Enter(ai, new Vector3(3, 0, 0));
		Engine.Run(1.1f);
		Assert.Equal(AIOfCharacter.Strategy.fighting, ai.CurrentDecision);
		// Killing the companion itself clears its decision to nul and empties its enemy list.
		Kill(ai.role);
		Engine.Run(1.1f);
		Assert.Equal(AIOfCharacter.Strategy.nul, ai.CurrentDecision);
		Assert.Empty(ai.EnemyInCollider);
	}

	// AutoFighting turns to a new target; after the fight one patrol runs: near its master it moves
	// after one in five rests of actInterval (two patrols moved three times as often).
	[Fact]
	public void AutoFightingFollowsTheTargetAndOnePatrolRunsAfterTheFight()
	{
		RoleAttributeBase master = Role("Master", new Vector3(20, 0, 0), PlayerCamp.playerCamp.PC_Red);
		AIOfCharacter ai = Companion(master);
		Engine.Run(2);
		RoleAttributeBase first = Enter(ai, new Vector3(0, 0, 6));
		Engine.Run(1.1f);
		RoleAttributeBase second = Enter(ai, new Vector3(-3, 0, 0));
		first.transform.position += new Vector3(0, 0, 10);
		Engine.Run(3);
		Assert.Equal(AIOfCharacter.Strategy.fighting, ai.CurrentDecision);
		Assert.True(Yaw(ai.transform.Find("PlayerMesh").forward, second.transform.position - ai.transform.position) < 10);
		Kill(second);
		Kill(first);
		int moves = 0;
		bool moving = false;
		// 6000 steps of 0.02 s cover 120 s. A walk is counted once, when a moving frame follows a
		// still one, so moves counts walks started rather than frames moved.
		for (int i = 0; i < 6000; i++)
		{
			Vector3 last = ai.transform.position;
			Engine.Step(0.02f);
			if (ai.transform.position != last && !moving)
				moves++;
			moving = ai.transform.position != last;
		}
		Assert.Equal(AIOfCharacter.Strategy.patrol, ai.CurrentDecision);
		// Between 1 and 7 walks in 120 s fits one patrol. Two patrols would push the count up, as
		// the comment above the test says.
		Assert.InRange(moves, 1, 7);
	}

	// The current target is kept while within abandCurTargetDis (10), even with a nearer enemy.
	[Theory]
	[InlineData(8, true)]
	[InlineData(12, false)]
	public void TargetIsKeptWhileVisibleAliveAndNear(float distance, bool kept)
	{
		AIOfCharacter ai = Companion();
		RoleAttributeBase first = Enter(ai, new Vector3(0, 0, 5));
		Engine.Run(1.1f);
		Assert.Equal(AIOfCharacter.Strategy.fighting, ai.CurrentDecision);
		RoleAttributeBase near = Enter(ai, new Vector3(1, 0, 0));
		// The first enemy is moved to 8 or 12 straight ahead. GetEnemy is called with no frame in
		// between, so the choice is made on the new positions at once.
		first.transform.position = ai.transform.position + new Vector3(0, 0, distance);
		Assert.Same(kept ? first : near, ai.GetEnemy(ai.EnemyInCollider));
	}

	// Enemies 100 or farther and dead ones are not chosen, destroyed ones leave the list; friends go to
	// FriendInCollider, and a trigger exit forgets a role.
	[Fact]
	public void SensorListsAndEnemyChoice()
	{
		AIOfCharacter ai = Companion();
		RoleAttributeBase far = Enter(ai, new Vector3(100, 0, 0));
		// A PC_Blue role counts as an enemy of the PC_Red companion, just as a monster does.
		RoleAttributeBase dead = Enter(ai, new Vector3(2, 0, 0), PlayerCamp.playerCamp.PC_Blue);
		Kill(dead);
		// This killed monster is gone from EnemyInCollider after the run, while the killed PC_Blue
		// role stays listed.
		Kill(Enter(ai, new Vector3(3, 0, 0)));
		RoleAttributeBase friend = Enter(ai, new Vector3(4, 0, 0), PlayerCamp.playerCamp.PC_Red);
		Engine.Run(2.1f);
		// The only live enemy is 100 away, so none is chosen and the companion keeps patrolling.
		Assert.Equal(AIOfCharacter.Strategy.patrol, ai.CurrentDecision);
		Assert.Equal(new RoleAttributeBase[] { far, dead }, ai.EnemyInCollider);
		Assert.Equal(new RoleAttributeBase[] { friend }, ai.FriendInCollider);
		ai.gameObject.SendMessage("OnTriggerExit", friend.GetComponent<Collider>());
		Assert.Empty(ai.FriendInCollider);
		// At 99.9 the same role becomes choosable, which puts the bound at 100.
		far.transform.position = ai.transform.position + new Vector3(99.9f, 0, 0);
		Assert.Same(far, ai.GetEnemy(ai.EnemyInCollider));
	}

	// mode indexes the _Mode arrays; a mode past their end keeps the current values.
	[Theory]
	[InlineData(1, 2f)]
	[InlineData(2, 3f)]
	public void SetModeIndexesTheModeArrays(int mode, float expected)
	{
		AIOfCharacter ai = Companion();
		AutoFighting af = ai.GetComponent<AutoFighting>();
		// All five fields start at 3 and every _Mode array is {1, 2}. Mode 1 selects index 1 and
		// gives 2. Mode 2 is past the end, so the fields keep 3.
		ai.actInterval_Mode = ai.thinkInterval_Mode = ai.combatdistance_Mode = af.attackInterval_Mode = af.rotSpeed_Mode = new float[] { 1, 2 };
		ai.actInterval = ai.thinkInterval = ai.combatdistance = af.attackInterval = af.Rotspeed = 3;
		ai.SetMode(mode);
		af.SetMode(mode);
		Assert.Equal(new float[] { expected, expected, expected, expected, expected }, new float[] { ai.actInterval, ai.thinkInterval, ai.combatdistance, af.attackInterval, af.Rotspeed });
	}

	// Online, with an automaton that is the local player's (mine) and one that is not.
	static GameServer Online(out GameObject mine, out GameObject remote)
	{
		// Going online sets stand_alone to false and connects to the recording server. SelfObjID
		// then makes the first automaton the local one and leaves the second remote.
		ConfigSingle.stand_alone = false;
		GameServer server = new GameServer();
		Netbase.Singleton.Connect(server);
		mine = Automaton();
		RoleInfo.SelfObjID = mine.GetComponent<RoleAttribute>().m_Player.objid;
		remote = Automaton();
		return server;
	}

	static GameObject Automaton()
	{
		GameObject go = Role("Automaton", Vector3.zero, PlayerCamp.playerCamp.PC_Red).gameObject;
		new GameObject("PlayerMesh").transform.parent = go.transform;
		go.AddComponent<CharacterController>();
		go.AddComponent<AutomatonOperateDriving>();
		return go;
	}

	[Fact]
	public void OwnerSendsItsTurnAndARemoteCopyEasesToTheReceivedValues()
	{
		GameObject mine, remote;
		GameServer server = Online(out mine, out remote);
		// The first step sends nothing, so the single message that follows comes from the turn
		// alone.
		Engine.Step(0.02f);
		mine.transform.rotation = Quaternion.Euler(0, -30, 0);
		Engine.Step(0.02f);
		ServerMessage m = Assert.Single(server.Received);
		Assert.Equal(("RPC_OnDirectionInputChanged", RPCMode.Others, RoleInfo.SelfObjID), (m.name, m.mode, m.objid));
		// -30 degrees arrives as an int in -300001..-299990, and 75 degrees in a later test
		// arrives near 750000. The angle is therefore carried scaled by 10000.
		Assert.InRange((int)m.args[0], -300001, -299990);
		// The server sends the remote copy the same angle, a position of (10,0,0) and an identity
		// rotation.
		server.Send(remote.GetComponent<RoleAttribute>().m_Player.objid, "RPC_OnDirectionInputChanged", m.args[0], new Vector3(10, 0, 0), Quaternion.identity);
		Engine.Step(0.02f);
		// After one step the remote copy has covered a tenth of the way, x 1 of 10. It eases
		// toward the received values instead of jumping.
		Assert.Equal(1f, remote.transform.position.x, 3);
		Engine.Run(2);
		Assert.Equal(10f, remote.transform.position.x, 2);
		Assert.True(Quaternion.Angle(remote.transform.Find("PlayerMesh").rotation, Quaternion.Euler(0, -30, 0)) < 0.1f);
		// Still one message: the remote copy sends nothing, and the unchanged local automaton
		// sends nothing more.
		Assert.Single(server.Received);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TurnIsSentAtMostEvery02Seconds()
	{
		GameObject mine, remote;
		GameServer server = Online(out mine, out remote);
		// Fifteen turns of 5 degrees, one per 0.02 s step, span 0.3 s. Only 2 messages go out in
		// that time.
		for (int i = 1; i <= 15; i++)
		{
			mine.transform.rotation = Quaternion.Euler(0, i * 5, 0);
			Engine.Step(0.02f);
		}
		Assert.Equal(2, server.Received.Count);
		// the last turn, made during the wait, goes out after it; so does a move without a turn
		Engine.Run(0.2f);
		// The message sent after the wait carries the last turn, 15 × 5 = 75 degrees, in the
		// scaled form.
		Assert.InRange((int)server.Received[2].args[0], 749990, 750010);
		mine.transform.position = new Vector3(0, 0, 5);
		Engine.Run(0.3f);
		// args[1] carries the position, so a move with no turn also produces a message.
		Assert.Equal(new Vector3(0, 0, 5), server.Received[3].args[1]);
		Assert.Equal(4, server.Received.Count);
	}

	[Fact]
	public void ArrowTipIsHiddenUntilShownThenFacesItsTargetHorizontally()
	{
		RoleAttribute player = (RoleAttribute)Role("Player", Vector3.zero, PlayerCamp.playerCamp.PC_Red);
		GameObject arrow = new GameObject("ArrowTip");
		arrow.transform.parent = player.transform;
		arrow.transform.localPosition = new Vector3(0, 2, 0);
		player.m_ArrowTip = arrow.AddComponent<CharacterArrowTip>();
		// One step after start, the tip is inactive.
		Engine.Step(0.02f);
		Assert.False(arrow.activeSelf);
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(10, 7, 10);
		player.m_ArrowTip.ShowArrow(true, target);
		Engine.Step(0.02f);
		Assert.True(arrow.activeSelf);
		// The target at (10,7,10) is higher than the tip, but the tip's forward is (1,0,1): height
		// is ignored.
		Assert.True(Vector3.Angle(arrow.transform.forward, new Vector3(1, 0, 1)) < 0.1f);
		// The Vector3 form also drops the vertical part: (-5,-3,0) makes the tip face
		// Vector3.left.
		player.m_ArrowTip.ShowArrow(true, new Vector3(-5, -3, 0));
		Engine.Step(0.02f);
		Assert.True(Vector3.Angle(arrow.transform.forward, Vector3.left) < 0.1f);
		player.m_ArrowTip.ShowArrow(false);
		// Hiding takes effect at once, with no frame needed.
		Assert.False(arrow.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
