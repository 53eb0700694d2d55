/*
 * Checks how RoleSkillControl sets up, fires and reports the local archer's skills, both
 * stand-alone and against a GameServer that records what the client sends. Each test calls Scene
 * to build a fresh engine world, usually calls Init to register the two skill ids, then presses
 * keys through Input and steps Engine time. Offline results are read from the world: pieces found,
 * HP and MP. Online results are read from server.Received through Sent. Dispose runs after every
 * test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using StaticData;
using Game.Protocol;
using Xunit;

// The skill set, the fire and shortcut keys, the server's skill messages, skill hits, per-skill rules.
public class SkillTests : IDisposable
{
	public void Dispose() { Assert.Empty(Engine.Exceptions.Select(e => e.ToString())); }// the engine logs what game code throws: none may
	/// <summary>
	/// Only set by Scene(online: true), so Sent works only in online tests.
	/// </summary>
	internal GameServer server;
	internal RoleAttribute role, foe;
	/// <summary>
	/// Added after both skills, and given arrow as its main skill, so a plain fire key uses the
	/// arrow.
	/// </summary>
	internal RoleSkillControl ctrl;
	internal RS_ArrowShoot arrow;
	internal RS_BonusDamage bonus;
	/// <summary>
	/// Registered as a prefab, so Pieces does not count it: online tests expect no pieces at all
	/// after a fire.
	/// </summary>
	FirePiece piece;

	// As the program's scene: camera, sight, GUI, the local archer (default attack, one shortcut skill), a foe.
	internal void Scene(bool online = false, bool guide = true)
	{
		// Netbase and the config flags are static and outlive a test, so each scene resets them
		// before building.
		Engine.Reset();
		Netbase.Singleton.Disconnect();
		Netbase.Singleton.m_IsSingleMode = false;
		ConfigSingle.stand_alone = !online;
		// A finished guide is what lets the shortcut keys work; guide: false leaves guideId at 0.
		UserDataHelper.GetPrivateUserData().guideId = guide ? (int)GameEnum.GuideID.GUIDE_AI_OPERATE : 0;
		// The camera, sight and spawner singletons are what the skills shake, scale and read the
		// game mode from.
		new GameObject("Main Camera", typeof(Camera), typeof(CameraCon));
		new GameObject("GUI", typeof(warGUIcentre), typeof(warGUIFrontSight));
		new GameObject("SpawnPlayerInGroup", typeof(SpawnPlayerInGroup));
		piece = Prefab("Arrow");
		role = Role("Player", Vector3.zero, true);
		role.gameObject.AddComponent<PlayerInPut>();
		arrow = role.gameObject.AddComponent<RS_ArrowShoot>();
		arrow.m_RSID = RoleSkills.RS_ArrowShoot;
		arrow.m_DefaultSkill = true;
		arrow.m_FirePiece = piece;
		bonus = role.gameObject.AddComponent<RS_BonusDamage>();
		// Shortcut number 1 is pressed with Alpha2 in these tests, and Alpha1 is number 0.
		bonus.m_ShortCutNum = 1;
		// A 10 s cooldown and 20 MP: one use takes MP from 100 to 80, and a second use before 10 s
		// is refused.
		bonus.m_CDTimeBase = 10;
		bonus.m_ExpendMP = 20;
		bonus.m_DownCreatePiece = true;
		ctrl = role.gameObject.AddComponent<RoleSkillControl>();
		ctrl.m_MainSkillComponent = arrow;
		// Placed 10 units ahead along +z, the archer's facing, so pushes and hits have a distinct
		// target.
		foe = Role("Foe", new Vector3(0, 0, 10), false);
		if (online)
		{
			server = new GameServer();
			Netbase.Singleton.Connect(server);
		}
	}
	static RoleAttribute Role(string name, Vector3 pos, bool local)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<CharacterOperateDriving>();
		new GameObject("PlayerMesh").transform.parent = go.transform;
		RoleAttribute ra = go.AddComponent<RoleAttribute>();
		// Each role gets a fresh id; only the local one becomes RoleInfo.SelfObjID, which the
		// controller treats as the key holder.
		PlayerInfo info = new PlayerInfo { objid = RoleInfo.AllocateRoleID() };
		if (local)
			RoleInfo.SelfObjID = info.objid;
		ra.SetPlayer(info);
		return ra;
	}
	static FirePiece Prefab(string name)
	{
		GameObject go = new GameObject(name);
		FirePiece p = go.AddComponent<FirePiece>();
		Engine.MakePrefab(go);
		return p;
	}
	/// <summary>
	/// The id order here is the order GetSkills returns: arrow, then bonus.
	/// </summary>
	internal void Init() { ctrl.Init(new[] { RoleSkills.RS_ArrowShoot, RoleSkills.RS_BonusDamage }); }
	static FirePiece[] Pieces() { return UnityEngine.Object.FindObjectsOfType<FirePiece>(); }
	/// <summary>
	/// The key is down for one 0.02 s frame and up for the next, a single tap.
	/// </summary>
	static void Press(KeyCode key) { Input.SetKey(key, true); Engine.Step(0.02f); Input.SetKey(key, false); Engine.Step(0.02f); }
	/// <summary>
	/// Single fails the test when the message was sent zero times or more than once.
	/// </summary>
	ServerMessage Sent(string name) { return server.Received.Single(m => m.name == name); }

	[Fact]
	public void InitMapsTheIdsToTheirSkillsAndGivesTheLocalPlayerTheKeys()
	{
		Scene();
		Init();
		Assert.Same(bonus, ctrl.GetSkillComponent(RoleSkills.RS_BonusDamage));
		Assert.Equal(new RS_SkillBase[] { arrow, bonus }, ctrl.GetSkills());
		Assert.True(ctrl.IsHaveSkill(RoleSkills.RS_BonusDamage) && !ctrl.IsHaveSkill(RoleSkills.RS_CatClaw));
		// The MP cost is looked up by shortcut number, so 1 finds the bonus skill's 20.
		Assert.Equal(20, ctrl.GetSkillConMP(1));
		Press(KeyCode.Mouse0);
		Assert.Single(Pieces());
		Press(KeyCode.Alpha2);
		Assert.Equal(80, role.MPCur);
	}

	[Fact]
	public void SkillSet_AwakeInitsAfterADelay_SetSkillListTakesIdsAsText_ShortcutsOnlyWithTheGuideDone()
	{
		Scene(guide: false);
		// Init is not called here; 0.2 s lets the controller's delayed self-init in Awake run.
		Engine.Run(0.2f);
		Press(KeyCode.Mouse0);
		Assert.Single(Pieces());
		UserDataHelper.GetPrivateUserData().guideId = (int)GameEnum.GuideID.GUIDE_AI_OPERATE;
		ctrl.SetSkillList(new[] { ((int)RoleSkills.RS_BonusDamage).ToString() });
		// The keys were not handed out while the guide was unfinished, so Alpha1 uses nothing,
		// while a direct OnKeyShortCutDown(0) still uses the listed skill.
		Press(KeyCode.Alpha1);
		Assert.Equal(100, role.MPCur);
		ctrl.OnKeyShortCutDown(0);
		Assert.Equal(80, role.MPCur);
	}

	[Fact]
	public void FireKeyFiresTheDefaultSkillAndAgainAfterEachCooldownWhileHeld()
	{
		Scene();
		Init();
		// A 10 s life keeps every fired piece alive, so the count measures shots.
		piece.m_LifeTime = 10;
		Input.SetKey(KeyCode.Mouse0, true);
		Engine.Step(0.02f);
		Assert.Single(Pieces());
		// Holding the key 1.52 s in all yields exactly one repeat shot; after release, 2 s more
		// adds none.
		Engine.Run(1.5f);
		Assert.Equal(2, Pieces().Length);
		Input.SetKey(KeyCode.Mouse0, false);
		Engine.Run(2f);
		Assert.Equal(2, Pieces().Length);
	}

	[Fact]
	public void FireKey_OnlineGoesToTheServerInsteadOfStartingHere()
	{
		Scene(online: true);
		Init();
		Press(KeyCode.Mouse0);
		Assert.Empty(Pieces());
		// Online, the fire key sends the skill id with the local role's objid and expects the
		// server to start the skill.
		Assert.Equal((int)RoleSkills.RS_ArrowShoot, Sent("RPC_OnFireDownTarget").args[0]);
		Assert.Equal(role.m_Player.objid, Sent("RPC_OnFireDownTarget").objid);
		Assert.Equal((int)RoleSkills.RS_ArrowShoot, Sent("RPC_DischargeOk").args[0]);
	}

	[Fact]
	public void ChangeShortCut_OutsidePvpReleasesFireAndTurnsTheKeysOffThenOn_InPvpNot()
	{
		Scene();
		Init();
		Input.SetKey(KeyCode.Mouse0, true);
		Engine.Step(0.02f);
		// Switching shortcuts on clears a held fire key, and while the keys are off
		// OnKeyFireLeftDown returns 10, not SR_OK.
		ctrl.OnChangeShortCut(true);
		Assert.False(ctrl.m_FireDown);
		Assert.Equal(10, ctrl.OnKeyFireLeftDown());
		ctrl.OnChangeShortCut(false);
		Assert.True(((PlayerInfo)role.m_Player).m_PlayerStateSettingTrap);
		// After the switch back, the fire key works again only after 1.1 s.
		Engine.Run(1.1f);
		Assert.Equal((int)SkillReturn.SR_OK, ctrl.OnKeyFireLeftDown());
		// In PvP the switch leaves the controller enabled; the mode is reset at once because
		// Netbase is shared by all tests.
		Netbase.Singleton.m_IsPvPMode = GameValueDefine.PVP_PVE.PVP;
		ctrl.OnChangeShortCut(true);
		Netbase.Singleton.m_IsPvPMode = GameValueDefine.PVP_PVE.PVE;
		Assert.True(ctrl.enabled);
	}

	[Fact]
	public void ShortcutKeyUsesItsSkillThenTheMainSkillIsBack()
	{
		Scene();
		Init();
		RS_SkillBase ended = null;
		ctrl.AddUseSkillEndEvent(s => ended = s);
		Press(KeyCode.Alpha2);
		Assert.Equal(80, role.MPCur);
		// The bonus skill grants Buff_PowerUp and raises the end event with itself; a later fire
		// still uses the arrow.
		Assert.True(role.m_BuffControl.HasBuff(BuffIDs.Buff_PowerUp));
		Assert.Same(bonus, ended);
		Press(KeyCode.Mouse0);
		Assert.Single(Pieces());
	}

	[Fact]
	public void SkillUse_NeedsALivingBearerOffCooldownWithMP_NotOnASkate_AShortcutSlot_ElseShowsTheError()
	{
		Scene();
		Init();
		// The refusal message is written to the console, so it is captured here and the real
		// writer restored.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		ctrl.UseSkill_C(RoleSkills.RS_BonusDamage);
		// The second use falls inside the 10 s cooldown and is refused with SR_Err.
		ctrl.UseSkill_C(RoleSkills.RS_BonusDamage);
		Console.SetOut(console);
		Assert.Equal(80, role.MPCur);
		Assert.Contains("RS_BonusDamage can not be used: SR_Err", log.ToString());
		// 10.1 s passes the cooldown, so the following refusals come from the skate and then from
		// shortcut number 0.
		Engine.Run(10.1f);
		CharacterOperateDriving drive = role.GetComponent<CharacterOperateDriving>();
		drive.m_Carrier = CharacterOperateDriving.Carrier.Skate;
		ctrl.UseSkill_C(RoleSkills.RS_BonusDamage);
		drive.m_Carrier = CharacterOperateDriving.Carrier.None;
		bonus.m_ShortCutNum = 0;
		ctrl.UseSkill_C(RoleSkills.RS_BonusDamage);
		Assert.Equal(80, role.MPCur);
		// CheckCanUseSkill still passes here, so the skate and shortcut-slot rules are applied by
		// UseSkill_C rather than by the skill.
		Assert.Equal(SkillReturn.SR_OK, bonus.CheckCanUseSkill());
		// 19 MP is one short of the 20 the skill costs.
		role.MPCur = 19;
		Assert.Equal(SkillReturn.SR_Err, bonus.CheckCanUseSkill());
		role.MPCur = 100;
		// 100 damage kills the role, after which neither the skill nor the fire key can be used.
		role.OnHurtHP(100, foe, SkillHitAttribute.SHA_Physics, true, false);
		Assert.Equal(SkillReturn.SR_Err, bonus.CheckCanUseSkill());
		Assert.Equal((int)SkillReturn.SR_Err, ctrl.OnKeyFireLeftDown());
		Assert.Empty(Pieces());
	}

	[Fact]
	public void ServerAddSkillFillsTheAngerSlotAndTheGuiList_DelSkillEmptiesTheGuiSlot()
	{
		Scene(online: true);
		Init();
		// The arguments are a slot number and a skill id; slot 1 then holds BonusDamage both in
		// the controller and in the GUI's anger list.
		server.Send(role.m_Player.objid, "RPC_AddSkill", 1, (int)RoleSkills.RS_BonusDamage);
		Assert.Equal(RoleSkills.RS_BonusDamage, ctrl.m_ActivateSkillList[1]);
		Assert.Equal((int)RoleSkills.RS_BonusDamage, warGUIcentre.Instance.m_AngerSkills[1]);
		server.Send(role.m_Player.objid, "RPC_AddSkill", 2, (int)RoleSkills.RS_BonusDamage);
		server.Send(role.m_Player.objid, "RPC_DelSkill", 1);
		Assert.False(warGUIcentre.Instance.m_AngerSkills.ContainsKey(1));
		// the emptied slot's key fires nothing, the next slot's key still fires it
		SpawnPlayerInGroup.Instance.m_GameMode = GameValueDefine.PVP_MODE.ANGER;
		Press(KeyCode.Alpha1);
		Press(KeyCode.Alpha2);
		// Only the Alpha2 press was sent, carrying slot number 2 rather than a skill id.
		Assert.Equal(2, Sent("RPC_OnFireDown").args[0]);
	}

	[Fact]
	public void ShortcutKey_AngerModeFiresTheSlotAtTheServer_NormalModeTheListedSkill()
	{
		Scene(online: true);
		Init();
		SpawnPlayerInGroup.Instance.m_GameMode = GameValueDefine.PVP_MODE.ANGER;
		server.Send(role.m_Player.objid, "RPC_AddSkill", 1, (int)RoleSkills.RS_BonusDamage);
		Press(KeyCode.Alpha1);
		Press(KeyCode.Alpha2);
		// Only Alpha1 reached the server, carrying slot 1, because slot 2 is empty in anger mode.
		Assert.Equal(1, Sent("RPC_OnFireDown").args[0]);
		SpawnPlayerInGroup.Instance.m_GameMode = GameValueDefine.PVP_MODE.NORMAL;
		Press(KeyCode.Alpha2);
		// In normal mode Alpha2 uses the skill on shortcut 1 and sends its id.
		Assert.Equal((int)RoleSkills.RS_BonusDamage, Sent("RPC_OnFireDownTarget").args[0]);
	}

	[Fact]
	public void ServerSkillMessages_TakeTheSkillThroughIncantDischargeAndPieceToItsEnd()
	{
		Scene(online: true);
		Init();
		int id = role.m_Player.objid, sid = (int)RoleSkills.RS_BonusDamage;
		RS_SkillBase ended = null;
		ctrl.AddUseSkillEndEvent(s => ended = s);
		server.Send(id, "RPC_IncantSkill", sid, 1f);
		// Each server reply moves the client one step on: IncantSkillOk makes it send
		// DischargeSkill, and DischargeSkill makes it send CreatePiece.
		server.Send(id, "RPC_IncantSkillOk", sid);
		Assert.Equal(sid, Sent("RPC_DischargeSkill").args[0]);
		server.Send(id, "RPC_DischargeSkill", sid);
		Assert.Equal(sid, Sent("RPC_CreatePiece").args[0]);
		// Giving the skill a piece and turning off its down-created piece lets the CreatePiece
		// reply spawn exactly one here.
		bonus.m_FirePiece = piece;
		bonus.m_DownCreatePiece = false;
		server.Send(id, "RPC_CreatePiece", sid, Vector3.zero, Quaternion.identity, 0);
		Assert.Single(Pieces());
		Assert.Null(ended);
		// A break-out ends the skill, and so does a fire-down error.
		server.Send(id, "RPC_OnDischargeBreakOut", sid, 0f);
		Assert.Same(bonus, ended);
		ended = null;
		server.Send(id, "RPC_OnFireDownErr", sid, 1);
		Assert.Same(bonus, ended);
	}

	// A target that has left (no RoleInfo) is no target: the discharge and the piece still go out.
	[Fact]
	public void Discharge_AtATargetThatLeft_StillGoesToTheServer()
	{
		Scene(online: true);
		Init();
		RoleInfo.DelInRoleList(foe.m_Player);
		ctrl.DischargeSkill(bonus, foe);
		Assert.Equal((int)RoleSkills.RS_BonusDamage, Sent("RPC_CreatePiece").args[0]);
		ctrl.DischargeSkill2(bonus, foe, Vector3.zero, 1);
		// With the foe removed from RoleInfo, the target id sent is -1.
		Assert.Equal(-1, Sent("RPC_CreateTargetPiece").args[2]);
	}

	[Fact]
	public void SkillHitLowersTheTargetsHpHere()
	{
		Scene();
		Init();
		// A 10-point hit takes the foe from 100 to 90.
		ctrl.AccountSkillHit(arrow, foe, 10, 0, 0, 0, 0);
		Assert.Equal(90, foe.HPCur);
	}

	[Fact]
	public void SkillHit_OnlineGoesToTheServer_InSingleModeOrUnconnectedItStaysHere()
	{
		Scene(online: true);
		Init();
		ctrl.AccountSkillHit(arrow, foe, 10, 0, 0.5f, 0, 2);
		// The arguments are the skill id, target objid, the third hit value and the last one;
		// nothing is applied here.
		Assert.Equal(new object[] { (int)RoleSkills.RS_ArrowShoot, foe.m_Player.objid, 0.5f, 2 }, Sent("RPC_AccontSkillHit").args);
		Assert.Equal(100, foe.HPCur);
		// Single mode and a lost connection both apply the hit locally, 100 → 90 → 80.
		Netbase.Singleton.m_IsSingleMode = true;
		ctrl.AccountSkillHit(arrow, foe, 10, 0, 0, 0, 0);
		Netbase.Singleton.m_IsSingleMode = false;
		Netbase.Singleton.Disconnect();
		ctrl.AccountSkillHit(arrow, foe, 10, 0, 0, 0, 0);
		Assert.Equal(80, foe.HPCur);
	}

	[Fact]
	public void SkillHit_ComesFromAPieceTouchingAnotherRole_NeverOnTheDead()
	{
		Scene();
		Init();
		Press(KeyCode.Mouse0);
		GameObject p = Pieces()[0].gameObject;
		// The piece touches its own caster first, and that contact does no harm.
		p.SendMessage("OnTriggerEnter", role.gameObject.AddComponent<SphereCollider>());
		p.SendMessage("OnTriggerEnter", foe.gameObject.AddComponent<SphereCollider>());
		// The next frame applies the hit on the foe and removes the spent piece.
		Engine.Step(0.02f);
		Assert.Equal(100, role.HPCur);
		Assert.Equal(90, foe.HPCur);
		Assert.Empty(Pieces());
		foe.OnHurtHP(100, role, SkillHitAttribute.SHA_Physics, true, false);
		// A dead target takes no further hit.
		Assert.False(arrow.OnAccontSkillHit(foe, 10, 0, 0, 0, 0));
	}

	[Fact]
	public void BeautLifesHitHeals_StuffCutsBonusDamagesCooldownTo80Percent()
	{
		Scene();
		Init();
		RS_BeautLife life = role.gameObject.AddComponent<RS_BeautLife>();
		// The hit heals the target instead of hurting it: 50 HP gains 10 at a 0.1 rate.
		life.m_SkillHurtP = 0.1f;
		foe.HPCur = 50;
		ctrl.AccountSkillHit(life, foe, 0, 0, 0, 0, 0);
		Assert.Equal(60, foe.HPCur);
		Assert.Equal(10, bonus.GetCDTime());
		bonus.m_IsUseStuff = true;
		// Using stuff makes 80% of the 10 s cooldown.
		Assert.Equal(8, bonus.GetCDTime(), 4);
	}

	[Fact]
	public void NormalAttacks_CostNoMP_CoolDownByAttackCD_WidenTheSightAndShakeTheCamera()
	{
		Scene();
		RS_ArtilleryShell shell = role.gameObject.AddComponent<RS_ArtilleryShell>();
		Transform cam = Camera.mainCamera.transform;
		// Normal attacks take this 0.5 s as their cooldown, and they ignore the 30 MP passed to
		// InitSkillMP.
		role.m_AttackCD = 0.5f;
		foreach (RS_SkillBase s in new RS_SkillBase[] { arrow, shell })
		{
			s.InitSkillMP(30);
			Assert.Equal(0, s.m_ExpendMP);
			Assert.Equal(0.5f, s.GetCDTime());
			s.OnCreateFirePiece(Vector3.zero, Quaternion.identity, 0, -1);
			Engine.Step(0.02f);
			// One shot widens the sight past 1.2, moves the camera by more than 0.05, and the
			// shake settles within 7 s.
			Assert.True(warGUIFrontSight.Instance.transform.localScale.x > 1.2f);
			Assert.True(cam.localPosition.magnitude > 0.05f);
			Engine.Run(7f);
			Assert.True(cam.localPosition.magnitude < 0.001f);
		}
	}

	[Fact]
	public void CatClaw_StrikesInTurnWithCooldownsScaledByAttackCD_StartsOverAfterAPause_CostsNoMP()
	{
		Scene();
		RS_CatClaw claw = role.gameObject.AddComponent<RS_CatClaw>();
		FirePiece[] strikes = { piece, Prefab("Claw2"), Prefab("Claw3") };
		claw.m_FirePiece_s = strikes;
		// Each of the three strikes needs its own entry in every per-strike array.
		claw.m_DischargeAni_s = claw.m_DischargeLoopAni_s = new Actions[3];
		claw.m_DischargeTime_s = claw.m_DischargePerTime_s = new float[3];
		claw.m_CDTime_s = new[] { 1f, 2f, 3f };
		// Gaps shorter than this 1 s keep the combo going: the fourth strike, 0.3 s after the
		// third, wraps to strike one.
		claw.m_DischargeAniPlayDelay = 1;
		role.m_AttackCD = 0.5f;
		for (int i = 0; i < 4; i++)
		{
			claw.OnCreateFirePiece(Vector3.zero, Quaternion.identity, 0, -1);
			Assert.Same(strikes[i % 3], claw.m_FirePiece);
			// Strike cooldowns 1, 2 and 3 are scaled by the 0.5 attack CD to 0.5, 1 and 1.5.
			Assert.Equal(0.5f * (i % 3 + 1), claw.m_CDTime);
			Engine.Run(0.3f);
		}
		// 0.8 s more makes a 1.1 s pause, over the delay, so the next strike is strike one again.
		Engine.Run(0.8f);
		Assert.Equal(0.5f, claw.m_CDTime);
		claw.OnCreateFirePiece(Vector3.zero, Quaternion.identity, 0, -1);
		Assert.Same(strikes[0], claw.m_FirePiece);
		claw.InitSkillMP(10);
		Assert.Equal(0, claw.m_ExpendMP);
	}

	[Fact]
	public void Volleys_FireTheirArrowNumOfPiecesFannedAroundTheAim_EachReplacingTheLast()
	{
		Scene();
		RS_Chakra chakra = role.gameObject.AddComponent<RS_Chakra>();
		chakra.m_FirePiece = piece;
		chakra.OnCreateFirePiece(Vector3.zero, Quaternion.identity, 0, -1);
		float[] yaws = Pieces().Select(p => Mathf.DeltaAngle(0, p.transform.eulerAngles.y)).OrderBy(y => y).ToArray();
		// Four pieces, 15° apart, centred on the aim.
		Assert.Equal(new[] { -22.5f, -7.5f, 7.5f, 22.5f }, yaws.Select(y => (float)Math.Round(y, 2)));
		RS_StrongArrowsShot shot = role.gameObject.AddComponent<RS_StrongArrowsShot>();
		shot.m_FirePiece = piece;
		shot.m_ArrowNum = 3;
		shot.OnCreateFirePiece(Vector3.zero, Quaternion.identity, 0, -1);
		Engine.Step(0.02f);
		// Three more arrows give 7; a second volley replaces its own three, so the count stays 7.
		Assert.Equal(7, Pieces().Length);
		shot.OnCreateFirePiece(Vector3.zero, Quaternion.identity, 0, -1);
		Engine.Step(0.02f);
		Assert.Equal(7, Pieces().Length);
	}

	[Fact]
	public void Pushes_BoostJumpThrowsItsTargetAlongTheCastersFacing_AstrictChainPullsItsCasterBack()
	{
		Scene();
		Init();
		RS_BoostJump jump = role.gameObject.AddComponent<RS_BoostJump>();
		RS_AstrictChain chain = role.gameObject.AddComponent<RS_AstrictChain>();
		ctrl.AccountSkillHit(jump, foe, 0, 0, 0, 0, 0);
		Engine.Run(1);
		// The foe at z 10 is thrown another 10 along the caster's +z facing.
		Assert.True(Vector3.Distance(foe.transform.position, new Vector3(0, 0, 20)) < 0.001f);
		Assert.True(chain.DoSkillExpend());
		Engine.Run(1);
		// The chain pulls its caster back to z -0.8.
		Assert.True(Vector3.Distance(role.transform.position, new Vector3(0, 0, -0.8f)) < 0.001f);
	}
}
