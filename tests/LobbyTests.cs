/*
 * Covers PvE map selection in the lobby. PveMapInfo tiles show the user's unLockMap, PveModelInfo
 * difficulty panels fill from select events and start rooms, and a particle effect marks unlocks.
 * It also covers the mask events of CloseNothingToDo, ThreadHelper.RunThread and how WindowHelper
 * routes events. Each test resets the user data and builds its UI under an active root at
 * (10,20,0). Helpers make objects inactive and activate them after wiring, so their startup sees
 * every field. Online switches to a recording GameServer so room-creation RPCs can be checked.
 */
using System;
using System.Threading;
using UnityEngine;
using OBVOBEX;
using Xunit;
using PP = GameValueDefine.PVP_PVE;
using DM = GameValueDefine.PVE_DIFFICULTY_MODE;

// Hears the close button's mask events, noting whether the button's parent was still shown.
public class MaskProbe : UWindowNode
{
	public string heard;
	public GameObject parent;
	/// <summary>
	/// The parent's active state is recorded inside the handler, so the test can tell whether the
	/// event came before the parent was hidden.
	/// </summary>
	public bool parentShown;
	public override void OnAwake() { }
	public override void OnEnableIt() { }
	public override void OnDisableIt() { }
	/// <summary>
	/// The AWAKE registration hooks these handlers up once the probe has awoken, for the two mask
	/// events.
	/// </summary>
	[DelegateReg(DelegateRegAttribute.InitType.AWAKE, GameEnum.ACTIVE.OPEN_MASK_TIP)]
	void Tip(bool show) { heard = "tip"; parentShown = parent.activeSelf; }
	[DelegateReg(DelegateRegAttribute.InitType.AWAKE, GameEnum.ACTIVE.OPEN_MASK_COLLIDER)]
	void Collider(bool show) { heard = "collider"; parentShown = parent.activeSelf; }
}

// The lobby's map tiles, difficulty panels, unlock effect, close button and background thread.
public class LobbyTests
{
	GameServer server = new GameServer();
	LobbyUserInfo info = UserDataHelper.GetPrivateUserData();
	GameObject root;
	const string Uid = "u7";

	public LobbyTests()
	{
		Engine.Reset();
		ConfigSingle.stand_alone = true;
		Netbase.Singleton.Disconnect();
		info.nn_uid = Uid; info.guideId = 0; info.unLockMap.Clear();
		// Every PVP_PVE mode starts with map and difficulty -1.
		foreach (PP t in Enum.GetValues(typeof(PP))) info.SetSelectMap(t, -1, -1);
		root = Obj(null, "lobby", true);
		root.transform.localPosition = new Vector3(10, 20, 0);
	}

	void Online() { ConfigSingle.stand_alone = false; Netbase.Singleton.Connect(server); }

	void Unlock(int mapId, params float[] stars)
	{
		UnLockMapInfo u = new UnLockMapInfo();
		// Stars are keyed by difficulty index as a string. For example, Unlock(1, 3, 2, 1) stores
		// "0"→3, "1"→2 and "2"→1.
		for (int i = 0; i < stars.Length; i++) u.openGameMode[i.ToString()] = stars[i];
		info.unLockMap[mapId] = u;
	}

	static GameObject Obj(GameObject parent, string name, bool active = false)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}
	static T Add<T>(GameObject parent, string name, bool active = false) where T : Component { return Obj(parent, name, active).AddComponent<T>(); }
	static UISprite[] Sprites(GameObject p) { return new[] { Add<UISprite>(p, "s0"), Add<UISprite>(p, "s1"), Add<UISprite>(p, "s2") }; }
	static bool On(Component c) { return c.gameObject.activeSelf; }
	static void Click(Component c) { UIEventListener.Get(c.gameObject).Click(); }
	/// <summary>
	/// Start buttons are active and carry a BoxCollider, whose enabled flag the tests read.
	/// </summary>
	static GameObject Button(GameObject parent) { GameObject b = Obj(parent, "open", true); b.AddComponent<BoxCollider>(); return b; }

	PveMapInfo Tile(PP model, int mapIdx, int hardIdx = 0)
	{
		GameObject go = Obj(root, "tile" + mapIdx);
		go.AddComponent<BoxCollider>();
		PveMapInfo t = go.AddComponent<PveMapInfo>();
		t.mapStar = Sprites(go); t.mapHard = Sprites(go);
		t.lockMap = Add<UISprite>(go, "lock", true); t.selectMap = Add<UISprite>(go, "select", true);
		t.model = model; t.mapIdx = mapIdx; t.hardIdx = hardIdx;
		t.mapOpenLvl = Obj(go, "lvl", true).transform;
		Add<UILabel>(t.mapOpenLvl.gameObject, "lab").text = "Lv %s open";
		// The tile is placed at (30,40,7) and activated last, so its enable logic runs with every
		// field set.
		go.transform.localPosition = new Vector3(30, 40, 7);
		go.SetActive(true);
		return t;
	}

	PveModelInfo Panel(DM model)
	{
		GameObject go = Obj(root, "panel" + model);
		PveModelInfo p = go.AddComponent<PveModelInfo>();
		p.model = model; p.mapStar = Sprites(go);
		p.mapComplete = Add<UISprite>(go, "complete");
		p.tower = Obj(go, "tower"); p.fb = Obj(go, "fb");
		p.towerOpen = new[] { Button(p.tower) }; p.towerClose = new[] { Obj(p.tower, "close") };
		p.fbOpen = new[] { Button(p.fb) }; p.fbClose = new[] { Obj(p.fb, "close") };
		p.mapDesc = Add<UILabel>(go, "desc"); p.needProp = Add<UILabel>(go, "prop");
		p.grid = Add<UIGrid>(go, "grid");
		go.SetActive(true);
		return p;
	}

	PveOpenCheckPointEffece Effect()
	{
		GameObject go = Obj(root, "effect");
		go.transform.localPosition = new Vector3(0, 0, -5);
		PveOpenCheckPointEffece e = go.AddComponent<PveOpenCheckPointEffece>();
		e.child = Obj(go, "child");
		e.ps = go.AddComponent<ParticleSystem>(); e.ps.startDelay = 0.5f; e.ps.duration = 1f;
		go.SetActive(true);
		return e;
	}

	[Fact]
	public void TileShowsUnlockDataAndClickSelectsIt()
	{
		Unlock(1, 3, 2, 1); Unlock(2, 1);
		PveModelInfo easy = Panel(DM.EASY), hard = Panel(DM.HARD);
		PveMapInfo t1 = Tile(PP.PVE, 0), t2 = Tile(PP.PVE, 1), locked = Tile(PP.PVE, 2);
		// The tile at mapIdx 0 reads map id 1, which is unlocked. The tile at mapIdx 2 finds no
		// unlock entry and stays locked.
		Assert.False(On(t1.lockMap));
		// With three difficulties unlocked, only the third hard sprite is lit and one star shows.
		Assert.True(On(t1.mapHard[2]) && !On(t1.mapHard[0]) && !On(t1.mapHard[1]));
		Assert.True(On(t1.mapStar[0]) && !On(t1.mapStar[1]));
		// A locked tile turns off its collider and fills the level into the "%s" of its label.
		Assert.True(On(locked.lockMap) && !locked.collider.enabled);
		Assert.Equal("Lv 10 open", locked.mapOpenLvl.GetChild(0).GetComponent<UILabel>().text);
		// Clicking t2 and then t1 leaves only t1 selected. Both difficulty panels take map 1's
		// descriptions and stars.
		Click(t2); Click(t1);
		Assert.True(On(t1.selectMap) && !On(t2.selectMap));
		Assert.Equal("Hold the bridge against two waves.", easy.mapDesc.text);
		Assert.Equal("Flyers join the attack.", hard.mapDesc.text);
		Assert.True(On(hard.mapStar[0]) && !On(hard.mapStar[1]));
	}

	[Fact]
	public void TowerStartSavesChoiceSendsCreateRoomAndButtonsFollowEvents()
	{
		Online();
		Unlock(1, 3, 2);
		PveModelInfo easy = Panel(DM.EASY), hard = Panel(DM.HARD);
		// With fb null, the hard panel works as a tower-only panel.
		hard.fb = null;// a tower-only panel
		Click(Tile(PP.PVE, 0));
		Assert.True(On(easy.mapComplete) && On(easy.mapStar[2]) && On(easy.towerOpen[0].transform));
		Assert.True(!On(hard.mapComplete) && !On(hard.towerOpen[0].transform) && On(hard.towerClose[0].transform));
		// The start click saves map "1" and difficulty "0" for PVE and sends a single
		// RPC_CreateRoom.
		Click(easy.towerOpen[0].transform);
		Assert.Equal(new[] { "1", "0" }, info.selectMap[PP.PVE]);
		ServerMessage m = Assert.Single(server.Received);
		Assert.Equal("RPC_CreateRoom", m.name);
		Assert.Equal(new object[] { 1, 0, -1, -1, false, 1, (int)PP.PVE }, m.args);
		Collider c = easy.towerOpen[0].collider;
		// The start button's collider stays off until a room error event turns it back on.
		Assert.False(c.enabled);
		WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_ROOM.START_ERROR, null, true);
		Assert.True(c.enabled);
		// INIT.COLLIDER with false, followed by BACK_RETURN, leaves the button off.
		// QUICK_JOIN_ERROR turns it back on.
		WindowHelper.SendNotifyEvent(PveModelInfo.INIT.COLLIDER, null, false);
		WindowHelper.SendNotifyEvent(GameEnum.ACTIVE.BACK_RETURN, null);
		Assert.False(c.enabled);
		WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_ROOM.QUICK_JOIN_ERROR, null);
		Assert.True(c.enabled);
	}

	[Fact]
	public void InstanceShowsAwardsAndNeededPropAndCreatesInstanceRoom()
	{
		Online();
		Unlock(101, 2, 1);
		PveModelInfo p = Panel(DM.NONE);
		GameObject award = Obj(null, "award");
		AwardInfo a = award.AddComponent<AwardInfo>();
		a.propName = Add<UILabel>(award, "name"); a.propCount = Add<UILabel>(award, "count");
		p.awardPrefab = Engine.MakePrefab(award);
		// Clicking instance 101 at difficulty 1 fills the grid with three award entries from
		// awardPrefab and shows the needed prop.
		Click(Tile(PP.PVE_FB, 101, 1));
		Assert.Equal(3, p.grid.transform.childCount);
		Assert.Equal("HP Potion", p.grid.transform.GetChild(0).GetComponent<AwardInfo>().propName.text);
		Assert.Equal("Cave Key X 1", p.needProp.text);
		Click(p.fbOpen[0].transform);
		Assert.Equal(new[] { "101", "1" }, info.selectMap[PP.PVE_FB]);
		Assert.Equal(new object[] { 101, 1, -1, -1, false, 1, (int)PP.PVE_FB }, Assert.Single(server.Received).args);
	}

	[Fact]
	public void UnlockEffectShowsOverTileThenHidesAfterParticleTime()
	{
		PveOpenCheckPointEffece e = Effect();
		GameObject tile = Obj(root, "tile", true);
		tile.transform.localPosition = new Vector3(30, 40, 7);
		WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.PVE_OPEN_MAP_EFFECT, null, tile.transform, root.transform);
		// The effect takes the tile's local (30,40) plus the root's (10,20), which gives (40,60),
		// and keeps its own z of -5.
		Assert.Equal(new Vector3(40, 60, -5), e.transform.localPosition);
		Assert.True(e.child.activeSelf);
		// The effect's child is still shown 1.7 s after the event and hidden by 1.8 s.
		Engine.Run(1.7f);
		Assert.True(e.child.activeSelf);
		Engine.Run(0.1f);
		Assert.False(e.child.activeSelf);
	}

	[Fact]
	public void CloseSendsMaskEventThenHidesOrPoolsParent()
	{
		GameObject parent = Obj(root, "popup", true);
		MaskProbe probe = Add<MaskProbe>(root, "probe", true);
		probe.parent = parent;
		CloseNothingToDo close = Add<CloseNothingToDo>(parent, "close", true);
		close.parent = parent; close.mask = CloseNothingToDo.CloseMask.Mask;
		Click(close);
		// In Mask mode the tip event is sent while the parent is still shown, and then the parent
		// is hidden.
		Assert.True(probe.heard == "tip" && probe.parentShown && !parent.activeSelf);
		parent.SetActive(true);
		close.isHidden = false; close.mask = CloseNothingToDo.CloseMask.MaskCollider;
		Click(close);
		Engine.Step(0.02f);
		// In MaskCollider mode the collider event comes first, and after one step the parent is
		// inactive.
		Assert.True(probe.heard == "collider" && probe.parentShown && !parent.activeSelf);
		// Unity's overloaded null check shows the parent object was not destroyed.
		Assert.True(parent != null);
	}

	[Fact]
	public void RunThreadRunsActionOnBackgroundThread()
	{
		Thread ran = null;
		bool background = false;
		ManualResetEventSlim done = new ManualResetEventSlim();
		ThreadHelper.RunThread(() => { ran = Thread.CurrentThread; background = ran.IsBackground; done.Set(); });
		// The test waits up to 5 s for the action, then checks that it ran on another thread and
		// that this thread was a background thread.
		Assert.True(done.Wait(5000));
		Assert.NotSame(Thread.CurrentThread, ran);
		Assert.True(background);
	}

	[Fact]
	public void TowerTileLightsNoStarWhileADifficultyIsLocked()
	{
		Unlock(1, 3, 2);
		PveMapInfo t = Tile(PP.PVE, 0);
		Assert.True(On(t.mapHard[1]));
		// With only two difficulties unlocked, the second hard sprite is lit and no star is lit.
		Assert.All(t.mapStar, s => Assert.False(On(s)));
	}

	[Fact]
	public void UnlockFlagPlaysEffectOnceForItsMapOrInstanceDifficulty()
	{
		Unlock(1, 0); Unlock(101, 1, 0);
		PveOpenCheckPointEffece e = Effect();
		// Flags are stored under the uid plus a fixed key. A value of 1 asks for the unlock
		// effect, and a tile that plays it writes -1 back.
		PlayerPrefs.SetInt(Uid + GameValueDefine.PlayerPrefsDefineUnLockPveMap, 1);
		PlayerPrefs.SetInt(Uid + GameValueDefine.PlayerPrefsDefineUnLockPveMapHardIdx, 1);
		PveMapInfo t = Tile(PP.PVE, 0);
		Assert.True(e.child.activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt(Uid + GameValueDefine.PlayerPrefsDefineUnLockPveMap, 0));
		e.child.SetActive(false);
		// Re-enabling the tile after its flag was reset does not play the effect again.
		t.gameObject.SetActive(false); t.gameObject.SetActive(true);
		// The difficulty flag of 1 plays the effect only on the instance tile at difficulty 1, not
		// at difficulty 0.
		Tile(PP.PVE_FB, 101, 0);
		Assert.False(e.child.activeSelf);
		Tile(PP.PVE_FB, 101, 1);
		Assert.True(e.child.activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt(Uid + GameValueDefine.PlayerPrefsDefineUnLockPveMapHardIdx, 0));
	}

	[Fact]
	public void EventsReachNodesByMarkAndOnEnableHandlersOnlyWhileEnabled()
	{
		PveModelInfo easy = Panel(DM.EASY), normal = Panel(DM.NORMAL);
		PveOpenCheckPointEffece e = Effect();
		// A null mark reaches every panel. The DM.NORMAL mark reaches only the normal panel, so
		// easy keeps map 2's text.
		WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.SELECT_MAP, null, 2, 1f, 1, PP.PVE);
		WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.SELECT_MAP, DM.NORMAL, 3, 1f, 1, PP.PVE);
		Assert.Equal("Guard the valley gate.", easy.mapDesc.text);
		Assert.Equal("The pass is attacked from two sides.", normal.mapDesc.text);
		// An event marked DM.EASY does not reach the effect, which has no mark.
		WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.PVE_OPEN_MAP_EFFECT, DM.EASY, root.transform, root.transform);
		Assert.False(e.child.activeSelf);
		normal.gameObject.SetActive(false); e.gameObject.SetActive(false);
		// The inactive normal panel ignores the collider event, yet the inactive effect still
		// answers its own event.
		WindowHelper.SendNotifyEvent(PveModelInfo.INIT.COLLIDER, null, false);
		Assert.True(!easy.towerOpen[0].collider.enabled && normal.towerOpen[0].collider.enabled);
		WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.PVE_OPEN_MAP_EFFECT, null, root.transform, root.transform);
		Assert.True(e.child.activeSelf);
		normal.gameObject.SetActive(true);
		WindowHelper.SendNotifyEvent(PveModelInfo.INIT.COLLIDER, null, false);
		// Once re-enabled, the normal panel hears the collider event again.
		Assert.False(normal.towerOpen[0].collider.enabled);
	}
}
