/*
 * Exercises the guide flow. GuideLoader chooses stages by guide id or by tasks and instantiates
 * them from prefabs or from registered asset bundles. Each GuideModel runs its GuideTrigger steps
 * in order, and each step kind ends on its own game event. Stage and Loader build prefabs and the
 * loader in code. Scene builds the GUI, spawn group, panels and guard area the steps react to.
 * Step, Child and Go make a stage with the step under test plus an end step, and Done means the
 * tested step has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using TS = TaskItem.TaskItemState;

// The guide loader, its stages and their steps.
public class GuideTests
{
	GuideModel m;
	RoleAttribute local;

	public GuideTests()
	{
		Engine.Reset();
		ConfigSingle.stand_alone = true;
		// These static instance lists are cleared so objects from earlier tests do not stay
		// registered.
		MonsterTargetPosition.insts.Clear();
		MonsterSpawn.Instances.Clear();
		UserDataHelper.GetPrivateUserData().guideId = 0;
		SpawnPlayerInGroup.m_GKeyDown = true;
		RoleInfo.SelfObjID = -1;
	}

	// A stage prefab: a GuideModel whose step i is a child with a GuideTimerTrigger of times[i] seconds.
	static GuideModel Stage(string name, params float[] times)
	{
		// Stages are made as prefabs, so the live instances carry Unity's "(Clone)" suffix, as Now
		// shows.
		GuideModel st = Engine.MakePrefab(new GameObject(name)).AddComponent<GuideModel>();
		st.m_GuideTriggers = new GuideTrigger[times.Length];
		for (int i = 0; i < times.Length; i++)
		{
			GameObject s = new GameObject(name + i);
			s.transform.parent = st.transform;
			GuideTimerTrigger t = s.AddComponent<GuideTimerTrigger>();
			t.m_InvokeTime = times[i];
			st.m_GuideTriggers[i] = t;
		}
		return st;
	}

	static GuideLoader Loader(GuideModel[] prefabs, params string[] names)
	{
		GameObject go = new GameObject("GuideLoader");
		// The loader object stays inactive while its fields are set. Its components' Awake and
		// OnEnable run only at SetActive(true), with the fields already in place.
		go.SetActive(false);
		GuideLoader l = go.AddComponent<GuideLoader>();
		l.m_GuidePrefabs = prefabs;
		l.m_GuidePrefabsNames = names;
		// Key 7 maps to the stage named "One", which ActiveSingleSetpNoGuideId(7) starts.
		l.singleStepNoGuideIdKey = new int[] { 7 };
		l.singleStepNoGuideIdValue = new string[] { "One" };
		go.SetActive(true);
		return l;
	}

	// The live stage instances.
	static string Now()
	{
		// Returns "" when no stage is live, otherwise the instance names joined with commas.
		return string.Join(",", Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<GuideModel>(), g => g.name));
	}

	[Fact]
	public void LoaderStartsStagesFromPrefabsAndBundles()
	{
		// Bundles are registered under "guide/" + lowercase name + "_prefab.unity3d". S1 is only
		// in the names list, so the loader must fetch it from its bundle.
		AssetBundle.Register("guide/s1_prefab.unity3d", Stage("S1", 100).gameObject);
		AssetBundle.Register("guide/one_prefab.unity3d", Stage("One", 100).gameObject);
		GuideLoader l = Loader(new GuideModel[] { Stage("S0", 1) }, "S0", "S1");
		Assert.True(l.IsGuideID(0));
		// IsGuideID returns true, but the stage is instantiated only on the next frame.
		Assert.Equal("", Now());
		Engine.Step(0.02f);
		Assert.Equal("S0(Clone)", Now());
		// S0's 1 s step ends, and S1 from the bundle replaces it.
		Engine.Run(1.1f);
		Assert.Equal("S1(Clone)", Now());
		l.ActiveSingleSetpNoGuideId(7);
		Engine.Run(0.1f);
		Assert.Equal("One(Clone)", Now());
		Assert.Empty(Engine.Exceptions);
	}

	// Stage 0 runs while stage 1 is still loading.
	static GuideLoader Loading()
	{
		Engine.Reset();
		foreach (string s in new[] { "S1", "S2", "S3" })
			AssetBundle.Register("guide/" + s.ToLower() + "_prefab.unity3d", Stage(s, 1).gameObject);
		GuideLoader l = Loader(new GuideModel[] { Stage("S0", 100) }, "S0", "S1", "S2", "S3");
		// S0's 100 s step keeps stage 0 running throughout.
		l.IsGuideID(0);
		Engine.Step(0.02f);
		return l;
	}

	// Jumps while the next stage is still loading: the stage jumped to is the one that starts, and the
	// earlier load does not come back as the stage after it.
	[Fact]
	public void JumpsStartTheirOwnStage_AnEarlierLoadIsDropped()
	{
		Loading().IsGuideID(2);
		Engine.Run(0.1f);
		Assert.Equal("S2(Clone)", Now());

		// Task 2 active moves stage 0 to stage 3, as in TasksMapToStages.
		Loading().CheckGuideIDWithTask(new List<TaskItem> { Task(2, TS.TIS_Active) });// to stage 3, the last
		Engine.Run(0.1f);
		Assert.Equal("S3(Clone)", Now());
		// By now S3's 1 s step has ended, and the pending S1 load has not shown up as a live
		// stage.
		Engine.Run(1.5f);
		Assert.DoesNotContain("S1", Now());
	}

	[Fact]
	public void StepsRunInOrderAndTheLastStartsTheNextStage()
	{
		GuideModel st = Stage("St", 1, 1, 1);
		// Step 1 gets an extra 0.5 s trigger whose mainTrigger is step 1 itself.
		GuideTimerTrigger other = st.m_GuideTriggers[1].gameObject.AddComponent<GuideTimerTrigger>();
		other.m_InvokeTime = 0.5f;
		other.mainTrigger = st.m_GuideTriggers[1];
		Loader(new GuideModel[] { st, Stage("Next", 100) }, "St", "Next").IsGuideID(0);
		Engine.Step(0.02f);
		GuideModel cur = UnityEngine.Object.FindObjectOfType<GuideModel>();
		// Timeline: the stage starts near 0.02 s, step 0 ends near 1.02 s, and the extra trigger
		// ends step 1 about 0.5 s later, before its own 1 s. Step 2 ends near 2.52 s, and Next is
		// live by 2.62 s.
		Engine.Run(1.3f);
		Assert.Equal(1, cur.GetCurStep());
		Engine.Run(0.4f);// the step's other trigger started with it and ends it
		Assert.Equal(2, cur.GetCurStep());
		Engine.Run(0.9f);
		Assert.Equal("Next(Clone)", Now());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LateAndSkippedCompletionsDoNotMoveTheStage()
	{
		GuideModel st = Stage("St", 100, 100);
		// Step 0 gets a second, plain GuideTrigger that names step 0 as its mainTrigger.
		st.m_GuideTriggers[0].gameObject.AddComponent<GuideTrigger>().mainTrigger = st.m_GuideTriggers[0];
		Loader(new GuideModel[] { st, Stage("Next", 100) }, "St", "Next").IsGuideID(0);
		Engine.Step(0.02f);
		GuideModel cur = UnityEngine.Object.FindObjectOfType<GuideModel>();
		GuideTrigger[] t = cur.m_GuideTriggers;
		// Three completions of step 0, one of them through its extra trigger, advance the stage
		// only once.
		t[0].OnGuideStepOk();
		t[0].GetComponents<GuideTrigger>()[1].OnGuideStepOk();
		t[0].OnGuideStepOk();
		Assert.Equal(1, cur.GetCurStep());
		cur.SkipGuideOver();// the loader's one-off stage skips this one: its last step no longer ends it
		// The last step's completion after SkipGuideOver leaves St live with no Next.
		t[1].OnGuideStepOk();
		Engine.Step(0.02f);
		Assert.Equal("St(Clone)", Now());
	}

	static TaskItem Task(int id, TS state)
	{
		return new TaskItem { m_TaskID = id, m_TaskState = state };
	}

	// The stage the loader moves to from stage `from` for these tasks.
	static string TaskStage(int from, params TaskItem[] tasks)
	{
		Engine.Reset();
		// Stages T0..T21 each have a 100 s step, so none ends by itself while the tasks are
		// checked.
		GuideModel[] p = new GuideModel[22];
		string[] n = new string[22];
		for (int i = 0; i < 22; i++)
			p[i] = Stage(n[i] = "T" + i, 100);
		GuideLoader l = Loader(p, n);
		l.IsGuideID(from);
		Engine.Step(0.02f);
		l.CheckGuideIDWithTask(new List<TaskItem>(tasks));
		Engine.Step(0.02f);
		return Now();
	}

	[Fact]
	public void TasksMapToStages()
	{
		Assert.Equal("T3(Clone)", TaskStage(0, Task(2, TS.TIS_Active)));
		Assert.Equal("T4(Clone)", TaskStage(0, Task(2, TS.TIS_Complete)));
		// The same task can lead to different stages depending on the start. Task 3 active goes
		// from stage 2 to T5 but from stage 9 to T7. Task 3 complete leaves stage 6 at T6 but
		// moves stage 2 to T8.
		Assert.Equal("T5(Clone)", TaskStage(2, Task(3, TS.TIS_Active)));
		Assert.Equal("T7(Clone)", TaskStage(9, Task(3, TS.TIS_Active)));
		Assert.Equal("T6(Clone)", TaskStage(6, Task(3, TS.TIS_Complete)));
		Assert.Equal("T8(Clone)", TaskStage(2, Task(3, TS.TIS_Complete)));
		Assert.Equal("T10(Clone)", TaskStage(0, Task(4, TS.TIS_Active)));
		Assert.Equal("T11(Clone)", TaskStage(12, Task(4, TS.TIS_Complete)));
		Assert.Equal("T21(Clone)", TaskStage(0, Task(14, TS.TIS_Complete)));
		// later tasks override earlier ones; reverted ones are skipped
		Assert.Equal("T12(Clone)", TaskStage(0, Task(2, TS.TIS_Complete), Task(5, TS.TIS_Active), Task(7, TS.TIS_Reverted)));
	}

	GameObject gui;

	// A named panel under the GUI object.
	GameObject Gui(string key, bool active = false)
	{
		GameObject g = new GameObject(key);
		g.SetActive(active);
		g.transform.parent = gui.transform;
		return g;
	}

	static bool Shown(string key)
	{
		// warGUI.GuiObj looks panels up by their object names.
		return warGUI.GuiObj[key].activeSelf;
	}

	static RoleAttribute Role(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<BoxCollider>();
		RoleAttribute ra = go.AddComponent<RoleAttribute>();
		PlayerInfo p = new PlayerInfo();
		p.objid = RoleInfo.AllocateRoleID();
		ra.SetPlayer(p);
		return ra;
	}

	// The game scene the steps listen to: spawn group, GUI object with its centre and named panels, race panel, PvP panel, guard area, local player.
	void Scene()
	{
		new GameObject("SpawnPlayerInGroup").AddComponent<SpawnPlayerInGroup>();
		gui = new GameObject("GUI");
		// The GUI object stays inactive until all named panels are its children. Its components
		// start when it is activated further down, with the panels in place.
		gui.SetActive(false);
		gui.AddComponent<warGUIcentre>();
		new GameObject("warGUIraceSelect").AddComponent<warGUIraceSelect>();
		Gui("HintManage", true).AddComponent<HintManage>();
		foreach (string k in new string[] { "Hint_Key_G", "Hint_Key_C", "Hint_Ctr", "GUI_Race" })
			Gui(k);
		GameObject g = Gui("Hint_Text");
		g.AddComponent<HintText>().m_content = g.AddComponent<UILabel>();
		g = Gui("Hint_PicText");
		HintPicText pt = g.AddComponent<HintPicText>();
		pt.m_content = g.AddComponent<UILabel>();
		pt.m_icon = g.AddComponent<UISprite>();
		g = Gui("Hint_Arrow");
		HintArrow2D ar = g.AddComponent<HintArrow2D>();
		ar.m_flashOutLine = new GameObject("OutLine");
		ar.m_tips = g.AddComponent<UILabel>();
		g = Gui("GUI_TrapWin");
		warPveTrapWin tw = g.AddComponent<warPveTrapWin>();
		// There are no monster icons and one trap icon. The level-loaded step later sets that
		// icon's sprite to "RT_Sting".
		tw.m_monsterIcons = new UISprite[0];
		tw.m_trapIcons = new UISprite[] { g.AddComponent<UISprite>() };
		gui.SetActive(true);
		g = new GameObject("warGUImask");
		g.AddComponent<warGUImask>().hintText = g.AddComponent<UILabel>();
		g = new GameObject("warGUIPvpTc");
		warGUIPvpTc pvp = g.AddComponent<warGUIPvpTc>();
		pvp.m_redScore = g.AddComponent<UILabel>();
		pvp.m_blueScore = new GameObject("Blue").AddComponent<UILabel>();
		new GameObject("MonsterTargetPosition").AddComponent<MonsterTargetPosition>();
		local = Role("Player");
		RoleInfo.SelfObjID = local.m_Player.objid;
	}

	// A stage (inactive until Go) with the step under test, then an end step.
	T Step<T>(GuideModel model = null) where T : GuideTrigger
	{
		// The stage is held inactive until Go. Its triggers are the step under test and a plain
		// End trigger, so step index 1 means the tested step has ended.
		m = model ? model : new GameObject("Stage").AddComponent<GuideModel>();
		m.gameObject.SetActive(false);
		T t = Child<T>("Step");
		m.m_GuideTriggers = new GuideTrigger[] { t, Child<GuideTrigger>("End") };
		return t;
	}

	T Child<T>(string name) where T : GuideTrigger
	{
		GameObject s = new GameObject(name);
		s.transform.parent = m.transform;
		T t = s.AddComponent<T>();
		t.m_GuideModel = m;
		return t;
	}

	void Go()
	{
		m.gameObject.SetActive(true);
		// The stage is activated first, and then StartGuide runs the first step.
		m.StartGuide();
	}

	bool Done { get { return m.GetCurStep() == 1; } }

	static void Enter(RoleAttribute role)
	{
		// The trigger message goes to the MonsterTargetPosition that Scene created, reached
		// through its Instance.
		MonsterTargetPosition.Instance.gameObject.SendMessage("OnTriggerEnter", role.GetComponent<Collider>());
	}

	[Fact]
	public void LevelLoadedAndPveStartStepsEndOnLoginAndRacePanelClose()
	{
		Scene();
		Step<GuideLevelLoadedTrigger>().showCtrl = true;
		Go();
		// LoginGroup ends the step, sets the race to CannonMan and shows GUI_Race. Because
		// showCtrl is set, it also shows Hint_Ctr.
		SpawnPlayerInGroup.Instance.LoginGroup();
		Assert.True(Done);
		Assert.Equal((int)StaticData.RoleAct.CannonMan, SpawnPlayerInGroup.Instance.m_Race);
		Assert.True(Shown("GUI_Race") && Shown("Hint_Ctr"));
		Assert.Equal("RT_Sting", warGUI.GuiObj["GUI_TrapWin"].GetComponent<UISprite>().spriteName);

		GuideListenPVEStart ps = Step<GuideListenPVEStart>();
		Go();
		ps.gameObject.SendMessage("OnNetworkLoadedLevel");
		warGUIcentre.Instance.GUIStart();
		Engine.Step(0.02f);
		Transform arrow = warGUI.GuiObj["Hint_Arrow"].transform;
		// While the PvE-start step waits, the hint arrow is reparented onto GUI_Race. Closing the
		// race panel with 2 ends the step and returns the arrow to HintManage.
		Assert.Same(warGUI.GuiObj["GUI_Race"].transform, arrow.parent);
		Assert.False(Done);
		warGUIraceSelect.Instance.Close(2);
		Assert.True(Done);
		Assert.Same(warGUI.GuiObj["HintManage"].transform, arrow.parent);
	}

	[Fact]
	public void GkeyAndRoleChangStepsFollowTheSpawnAndWaves()
	{
		Scene();
		Step<GuideGkey>();
		Go();
		Assert.True(Shown("Hint_Key_G"));
		Assert.False(Done);
		SpawnPlayerInGroup.Instance.StartSpawnMonster();
		Assert.True(Done);
		Assert.False(Shown("Hint_Key_G"));

		GuideListenRoleChang rc = Step<GuideListenRoleChang>();
		rc.m_InvokeTime = 1;
		rc.hintTxt1 = "wave";
		Go();
		UISprite icon = warGUI.GuiObj["Hint_PicText"].GetComponent<UISprite>();
		SpawnPlayerInGroup.Instance.StartSpawnMonster();
		SpawnPlayerInGroup.Instance.StartSpawnMonster();
		// After the spawns, the step shows the moneyIcon hint for its m_InvokeTime of 1 s. A later
		// wave notice shows the "jiji" hint.
		Assert.True(Shown("Hint_PicText") && icon.spriteName == "moneyIcon");
		Engine.Run(1.1f);
		Assert.False(Shown("Hint_PicText"));
		SpawnPlayerInGroup.Instance.DoNoticeSpawnNextWave(GameValueDefine.PVP_PVE.PVE, 5, 1, 0);
		Assert.True(Shown("Hint_PicText") && icon.spriteName == "jiji");
		Enter(local);
		// Entering the guard area swaps the picture hint for Hint_Key_C. Only closing the race
		// panel ends the step.
		Assert.True(Shown("Hint_Key_C") && !Shown("Hint_PicText"));
		Assert.False(Done);
		warGUIraceSelect.Instance.Close(1);
		Assert.True(Done);
		Assert.False(Shown("Hint_Key_C"));
		// the ended step no longer hears the spawns and waves
		SpawnPlayerInGroup.Instance.StartSpawnMonster();
		SpawnPlayerInGroup.Instance.DoNoticeSpawnNextWave(GameValueDefine.PVP_PVE.PVE, 5, 2, 0);
		Assert.True(Shown("Hint_Key_G") && !Shown("Hint_PicText"));
	}

	[Fact]
	public void GuardAreaStepsEndWhenTheLocalRoleEnters()
	{
		Scene();
		Step<GuideGuardianAngelsTrigger>();
		Go();
		// A role other than the local player does not end the step. Only the role whose objid is
		// SelfObjID does.
		Enter(Role("Other"));
		Assert.False(Done);
		Enter(local);
		Assert.True(Done);

		Step<GuideHintFindMonster>().hintContent = "find";
		Go();
		Assert.True(Shown("Hint_Text"));
		Assert.Equal("find", warGUI.GuiObj["Hint_Text"].GetComponent<UILabel>().text);
		Enter(local);
		Assert.True(Done);
		Assert.False(Shown("Hint_Text"));
	}

	[Fact]
	public void TimedStepsEndAfterTheirTime()
	{
		Scene();
		GuideHintListen hl = Step<GuideHintListen>();
		hl.m_InvokeTime = 2;
		hl.hintContent = "listen";
		Go();
		Assert.True(Shown("Hint_Text"));
		Assert.Equal("listen", warGUI.GuiObj["Hint_Text"].GetComponent<UILabel>().text);
		// With 2 s set, the step is still running at 1.9 s and done at 2.1 s.
		Engine.Run(1.9f);
		Assert.False(Done);
		Engine.Run(0.2f);
		Assert.True(Done);

		Step<GuideFirstSkillIcon>().m_InvokeTime = 1;
		Go();
		Engine.Run(1.1f);
		Assert.True(Done);

		// the move-and-attack stage waits for the level's "Player" object, then its step's time
		Step<GuideMoveAttackTimerTrigger>(new GameObject("Stage").AddComponent<GuideSceneMoveAttack>()).m_InvokeTime = 1;
		Go();
		// The Player tag is set at about 2 s. The step is not done 0.5 s later but is done 1.1 s
		// later, so its 1 s counts from when the object is found, not from Go.
		Engine.Run(2f);
		local.gameObject.tag = "Player";
		Engine.Run(0.5f);
		Assert.False(Done);
		Engine.Run(0.6f);
		Assert.True(Done);

		// under another stage it starts with no "Player" object yet, and tries again each second
		local.gameObject.tag = "Untagged";
		Step<GuideMoveAttackTimerTrigger>().m_InvokeTime = 1;
		Go();
		Engine.Run(1.5f);
		local.gameObject.tag = "Player";
		Engine.Run(1.6f);
		Assert.True(Done);
	}

	// Whether a GUIDE_AI_OPERATE single stage starts (its step ends) for the user's guide id bits.
	bool SingleStarts(int guideId)
	{
		// The guideId read by the single stage is set before the stage object is activated.
		UserDataHelper.GetPrivateUserData().guideId = guideId;
		GameObject g = new GameObject("Single");
		g.SetActive(false);
		GuideId_SingleGuideModel s = g.AddComponent<GuideId_SingleGuideModel>();
		s.guideId = GameEnum.GuideID.GUIDE_AI_OPERATE;
		// The 0.1 s step ends within the 0.2 s run only if the single stage started.
		Step<GuideTimerTrigger>(s).m_InvokeTime = 0.1f;
		g.SetActive(true);
		Engine.Run(0.2f);
		return Done;
	}

	[Fact]
	public void SingleGuideStartsAfterTheBattleGuideUntilItsOwnBit()
	{
		// Of guideId values 0 to 3, only 1 lets the stage start.
		Assert.True(SingleStarts(1));
		Assert.False(SingleStarts(3));
		Assert.False(SingleStarts(2));
		Assert.False(SingleStarts(0));
	}

	[Fact]
	public void FightScoreTotalsReachThePvpPanel()
	{
		Scene();
		GuideFightScore fs = new GameObject("GuideFightScore").AddComponent<GuideFightScore>();
		Engine.Step(0.02f);// its Start scores "0,3"
		fs.SetScore("0,3");
		// Start scored "0,3" and this call adds "0,3" again. Red stays 0 and blue totals 3 + 3 =
		// 6.
		Assert.Equal("0", warGUIPvpTc.Instance.m_redScore.text);
		Assert.Equal("6", warGUIPvpTc.Instance.m_blueScore.text);
	}
}
