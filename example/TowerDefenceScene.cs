/*
 * Build wires the whole scene in a set order: stand-alone mode on map 1, then the config, camera,
 * GUI and group objects, then the player with three skills and the AI companion with a 12-unit
 * trigger sensor. After those come the monster prefabs registered as bundles, a two-point path,
 * the guard area and, last of all, the spawner. Run advances the engine in fixed 0.02 s frames.
 * After each frame, SendTriggers compares every trigger sphere with every solid collider and keeps
 * the touching pairs in m_Touching, so each enter and each exit is sent only once per change.
 */
using System.Collections.Generic;
using UnityEngine;
using StaticData;

// The host's part for one stand-alone tower-defence scene: it builds the objects the way the game's
// scene holds them, and raises the trigger events the engine's physics would (spheres that overlap).
public class TowerDefenceScene
{
	public GameObject player, companion, spawner, guard;
	public RoleSkillControl playerSkills;
	readonly HashSet<string> m_Touching = new HashSet<string>();

	public static TowerDefenceScene Build()
	{
		TowerDefenceScene s = new TowerDefenceScene();
		// Set before any component is added: RS_SkillBase reads this flag to run skill uses
		// locally instead of handing them to RoleSkillControl, and the spawner added last reads
		// the map id in its Awake.
		ConfigSingle.stand_alone = true;
		Netbase.Singleton.m_MapID = 1;
		new GameObject("Config", typeof(ConfigSingle));
		new GameObject("Main Camera", typeof(Camera), typeof(CameraCon));
		new GameObject("GUI", typeof(warGUIcentre), typeof(warGUITrap), typeof(warGUIPveTc), typeof(warGUIStarting), typeof(warGUIraceSelect), typeof(warGUIFrontSight));
		new GameObject("GUI_PveOver", typeof(warGUIPveOverPanel));
		new GameObject("SpawnPlayerInGroup", typeof(SpawnPlayerInGroup));
		// The OR keeps the other guide bits and only adds GUIDE_AI_OPERATE.
		UserDataHelper.GetPrivateUserData().guideId |= (int)GameEnum.GuideID.GUIDE_AI_OPERATE;

		// The local player: an archer with a default attack and two shortcut skills.
		s.player = MakeRole("Player", new Vector3(0, 0, -3), PlayerCamp.playerCamp.PC_Red, true);
		s.player.AddComponent<PlayerInPut>();
		RS_ArrowShoot arrow = s.player.AddComponent<RS_ArrowShoot>();
		arrow.m_RSID = RoleSkills.RS_ArrowShoot;
		arrow.m_DefaultSkill = true;
		// One prefab serves both roles: the companion's bow reuses this FirePiece, and each shot
		// clones it.
		arrow.m_FirePiece = MakePiece();
		RS_StrongCleave cleave = s.player.AddComponent<RS_StrongCleave>();
		cleave.m_ShortCutNum = 1;
		// The discharge time stays at its default of 0, so m_DownCreatePiece (with
		// m_UpDestroyPiece false) makes OnCreateFirePiece end the cleave's use at once. The arrow
		// lacks this flag, so its use stays open until fire-up.
		cleave.m_DownCreatePiece = true;
		RS_BonusDamage bonus = s.player.AddComponent<RS_BonusDamage>();
		bonus.m_ShortCutNum = 2;
		bonus.m_DownCreatePiece = true;
		// The control is added after the skills, which is allowed because RS_SkillBase looks it up
		// lazily on first use.
		s.playerSkills = s.player.AddComponent<RoleSkillControl>();
		s.playerSkills.m_MainSkillComponent = arrow;
		s.playerSkills.Init(new RoleSkills[] { RoleSkills.RS_ArrowShoot, RoleSkills.RS_StrongCleave, RoleSkills.RS_BonusDamage });

		// The AI companion, its sensor and the patrol points.
		GameObject points = new GameObject("PathingPoint");
		PathingPoint pp = points.AddComponent<PathingPoint>();
		pp.points.Add(new GameObject("P1"));
		pp.points.Add(new GameObject("P2"));
		pp.points[0].transform.position = new Vector3(-5, 0, 5);
		pp.points[1].transform.position = new Vector3(5, 0, 5);
		s.companion = MakeRole("Companion", new Vector3(-6, 0, -3), PlayerCamp.playerCamp.PC_Red, false);
		GameObject mesh = new GameObject("PlayerMesh");
		mesh.transform.parent = s.companion.transform;
		new GameObject("LookAtX").transform.parent = mesh.transform;
		RS_ArrowShoot bow = s.companion.AddComponent<RS_ArrowShoot>();
		bow.m_RSID = RoleSkills.RS_ArrowShoot;
		bow.m_DefaultSkill = true;
		bow.m_FirePiece = arrow.m_FirePiece;
		RS_StrongCleave cut = s.companion.AddComponent<RS_StrongCleave>();
		cut.m_ShortCutNum = 1;
		cut.m_DownCreatePiece = true;
		RoleSkillControl rsc = s.companion.AddComponent<RoleSkillControl>();
		rsc.m_MainSkillComponent = bow;
		rsc.Init(new RoleSkills[] { RoleSkills.RS_ArrowShoot, RoleSkills.RS_StrongCleave });
		// SendTriggers treats this as a sphere of 12 around the companion. The player is 6 units
		// away with a default radius of 0.5, and 6 ≤ 12.5, so both get OnTriggerEnter in the first
		// frame.
		SphereCollider sensor = s.companion.AddComponent<SphereCollider>();
		sensor.radius = 12f;
		sensor.isTrigger = true;
		s.companion.AddComponent<MessageForAI>();
		s.companion.AddComponent<AutoFighting>();
		s.companion.AddComponent<AIOfCharacter>().SetMaster(s.player.GetComponent<RoleAttributeBase>(), 6f);

		// The monsters of map 1, loaded by name from their bundles.
		foreach (string name in new string[] { "MA_Warrior", "MA_Archer", "MA_Archer_Fly" })
		{
			// Marked as prefab assets before components are added, so these objects get no Awake
			// and stay out of the scene; only their spawned clones act.
			GameObject m = Engine.MakePrefab(new GameObject(name));
			m.AddComponent<SphereCollider>();
			// Enum.Parse needs each name to be a MonsterPrefabID member spelled exactly the same,
			// or it throws.
			m.AddComponent<MonsterAttribute>().m_MonsterPrefabID = (MonsterPrefabID)System.Enum.Parse(typeof(MonsterPrefabID), name);
			m.AddComponent<Locomotion_Point>().enabled = false;
			// Registered under the exact path MonsterSpawn.LoadMonster asks for, and before the
			// spawner exists, so the loads its Awake starts can find them.
			AssetBundle.Register("monster/" + name + "_prefab.unity3d", m);
		}
		// A monster on this path walks to W1 at z 20, then to W2 at z 10, then on to the guard
		// area at z -5.
		GameObject path = new GameObject("Path1");
		LinkedPointPathComponent lp = path.AddComponent<LinkedPointPathComponent>();
		lp.pathID = 1;
		lp.m_Points = new Transform[] { new GameObject("W1").transform, new GameObject("W2").transform };
		lp.m_Points[0].position = new Vector3(0, 0, 20);
		lp.m_Points[1].position = new Vector3(0, 0, 10);

		// The guard area the monsters walk to, and the spawner.
		s.guard = new GameObject("GuardArea");
		s.guard.transform.position = new Vector3(0, 0, -5);
		SphereCollider area = s.guard.AddComponent<SphereCollider>();
		area.radius = 4f;
		area.isTrigger = true;
		s.guard.AddComponent<MonsterTargetPosition>().m_GuardinAngel = s.guard.transform;
		s.spawner = new GameObject("MonsterSpawn");
		// Added last: its Awake runs inside AddComponent, reading map 1 and starting the bundle
		// loads, so the fields set below are only seen from Start on.
		MonsterSpawnTF spawn = s.spawner.AddComponent<MonsterSpawnTF>();
		spawn.m_PointPath = new LinkedPointPathComponent[] { lp };
		spawn.m_PointPathFly = new LinkedPointPathComponent[0];
		spawn.m_TrapGirds = new TrapGridComponent[0];
		spawn.m_MonsterPrefab = new GameObject[0];
		spawn.m_MonsterTarget = s.guard;
		return s;
	}

	static GameObject MakeRole(string name, Vector3 pos, PlayerCamp.playerCamp camp, bool local)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		// Every role gets a solid sphere of radius 0.5, which SendTriggers pairs with the trigger
		// spheres.
		go.AddComponent<SphereCollider>();
		go.AddComponent<CharacterOperateDriving>();
		RoleAttribute ra = go.AddComponent<RoleAttribute>();
		PlayerInfo info = new PlayerInfo();
		info.objid = RoleInfo.AllocateRoleID();
		info.m_GroupID = 1;
		info.m_Camp = camp;
		// Only the local player's id becomes SelfObjID; all roles share group 1.
		if (local)
			RoleInfo.SelfObjID = info.objid;
		ra.SetPlayer(info);
		return go;
	}

	static FirePiece MakePiece()
	{
		GameObject piece = Engine.MakePrefab(new GameObject("Arrow"));
		piece.AddComponent<SphereCollider>().isTrigger = true;
		return piece.AddComponent<FirePiece>();
	}

	// The engine's physics for this scene: a trigger sphere that starts or stops overlapping a solid
	// collider sends OnTriggerEnter/OnTriggerExit to both objects.
	public void SendTriggers()
	{
		// The list is taken once per call, so colliders created by a message sent here are first
		// seen in the next frame.
		List<Collider> all = new List<Collider>(Object.FindObjectsOfType<Collider>());
		foreach (Collider a in all)
		{
			SphereCollider ta = a as SphereCollider;
			if (ta == null || !ta.isTrigger)
				continue;
			foreach (Collider b in all)
			{
				// Triggers are never paired with triggers, so a flying arrow only meets solid
				// colliders; an object is never paired with itself.
				if (b.isTrigger || b.gameObject == a.gameObject)
					continue;
				string key = a.GetInstanceID() + ":" + b.GetInstanceID();
				// Centres within the sum of the radii count as touching, and a non-sphere collider
				// counts as radius 0.5. Example: the guard area (radius 4 at z -5) and the player
				// (0.5 at z -3) are 2 apart, and 2 ≤ 4.5, so they touch.
				bool inside = Vector3.Distance(a.transform.position, b.transform.position) <= ta.radius + Radius(b);
				// HashSet.Add is true only for a new pair and Remove only for a known one, so each
				// side gets one enter per contact and one exit when it ends.
				if (inside && m_Touching.Add(key))
				{
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
				else if (!inside && m_Touching.Remove(key))
				{
					a.gameObject.SendMessage("OnTriggerExit", b);
					b.gameObject.SendMessage("OnTriggerExit", a);
				}
			}
		}
	}

	static float Radius(Collider c)
	{
		SphereCollider s = c as SphereCollider;
		return s != null ? s.radius : 0.5f;
	}

	public void Run(float seconds)
	{
		// 2 s gives 100 frames and 0.1 s gives 5; a value below 0.01 s rounds to no frame at all.
		for (int i = Mathf.RoundToInt(seconds / 0.02f); i > 0; i--)
		{
			Engine.Step(0.02f);
			SendTriggers();
		}
	}
}
