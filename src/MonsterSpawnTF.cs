/*
 * Runs PVE wave spawning for the local player's group. SpawnNextWave checks IsCanSpawn and starts
 * the SpawnMonster coroutine, which walks the current wave's SpawnMonsterInfo entries for the
 * static m_DifficultyMode, builds a MonsterInfo per monster and hands it to SyncMonster. That
 * overload instantiates the prefab, adds it to the group's MonsterGroup in m_MonsterGroups,
 * initialises its MonsterAttribute and configures a MonsterBrain with a path found in m_PointPath
 * or m_PointPathFly. Death events come back through OnMonsterDead, which either sends game over
 * once the wave index passes the last wave or announces the next wave, whose NoticeSpawnNextWave0
 * schedules AutoStartNextWave. m_CurSpawnMonsterInfoIndex, m_Spawning and m_Waiting are the state
 * these steps share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using GameProtocol;
/// <summary>
/// 负责刷怪岗位
/// </summary>
public class MonsterSpawnTF : MonsterSpawn {
	#region Members
	/// <summary>
	/// Searched first by GetLinkedPointPath when a spawned monster's path ID is resolved; null
	/// slots are skipped.
	/// </summary>
	public LinkedPointPathComponent[] m_PointPath;

    /// <summary>
    /// Searched after m_PointPath, so an ID present in both arrays resolves to the ground path.
    /// </summary>
    public LinkedPointPathComponent[] m_PointPathFly;

    private int m_CurStartPos = 0;
	/// <summary>
	/// 默认怪物
	/// </summary>
	public GameObject[] m_MonsterPrefab;

	/// <summary>
	/// 怪物骚扰路线
	/// </summary>
	public LinkedPointPathComponent[] m_WavePointPath;
	/// <summary>
	/// 刺客格子
	/// </summary>
	public TrapGridComponent[] m_TrapGirds;

	/// <summary>
	/// 怪物目标位置组件
	/// </summary>
	public GameObject m_MonsterTarget;

    private int m_GTimes = 0;

    public GameObject Pve_door;

    public PveBackgroundAudioControl Pve_audio;

    /// <summary>
    /// When above zero, OnMonsterDead schedules OnAutoSpawnNext after this many seconds and passes
    /// its truncated value to NoticeSpawnNextWave; game over resets it to zero.
    /// </summary>
    private float m_AutoSpawnNextTime = 0f;

	/// <summary>
	/// 难度模式
	/// </summary>
	public static GameValueDefine.PVE_DIFFICULTY_MODE m_DifficultyMode = GameValueDefine.PVE_DIFFICULTY_MODE.EASY;
	#endregion
	#region ForMonster
	public GameObject[] GetMonsterPrefab()
	{
		return m_MonsterPrefab;
	}
	/// <summary>
	/// Collects the distinct m_MonsterPrefabID values in prefab order. Prefabs without a
	/// MonsterAttribute and repeated IDs are skipped.
	/// </summary>
	public ArrayList MonsterIdList()
	{
		// ArrayList.Contains compares the boxed ints by value, so prefab IDs 3, 5, 3 yield the
		// list [3, 5].
		ArrayList ret = new ArrayList();
		for (int i = 0; i < m_MonsterPrefab.Length; ++ i)
		{
			MonsterAttribute monsterAttribute = m_MonsterPrefab[i].GetComponent<MonsterAttribute>();
			
			if (monsterAttribute != null)
			{
                if(ret.Contains((int)monsterAttribute.m_MonsterPrefabID))
                {
                    continue;
                }
                ret.Add((int)monsterAttribute.m_MonsterPrefabID);
				
			}
		}
		return ret;
	}

	#endregion

	#region MonoBehaviour base functions
    /// <summary>
    /// Handlers are attached only if SpawnPlayerInGroup.Instance exists at Start; login success
    /// leads to the difficulty request, and the difficulty event refreshes the wave-count label.
    /// </summary>
    private void Start()
    {
        if (SpawnPlayerInGroup.Instance)
        {
            SpawnPlayerInGroup.Instance.OnNetWorkLoginGroupOk += new SpawnPlayerInGroup.EventOnNetWorkLoginGroupOk(OnNetWorkLoginGroupOk);
            SpawnPlayerInGroup.Instance.OnGetDifficultyMode += new SpawnPlayerInGroup.EventOnGetDifficultyMode(OnDifficultyMode);
        }
    }
	#endregion

    public override void StartSpawnMonster()
    {
        // Asks the server to start spawning only on a live connection outside stand-alone mode;
        // otherwise this call does nothing.
        if (Netbase.IsConnected() && !ConfigSingle.stand_alone)
        {
            this.RPC("RPC_StartSpawnMonster", RPCMode.Server, SpawnPlayerInGroup.Instance.GetLocalPlayer());
        }
    }

    /// <summary>
    /// Called by SpawnMonster at the end of a wave: refreshes the wave UI, shows the trap buttons
    /// and plays the waiting music before the base handling.
    /// </summary>
    public override void NoticeSpawnNextWave0(float nextWaveTime, int round, int waveNum, int difficultyMode)
    {
        warGUIcentre.Instance.WaveValue(GameValueDefine.PVP_PVE.PVE, (int)nextWaveTime, waveNum, difficultyMode);
		warGUITrap.Instance.SetButtonVisible(true);

		if(Pve_audio)
		Pve_audio.WaitAudioPlay();

        // Zero or negative times schedule nothing, so no automatic start follows from this call.
        if (nextWaveTime > 0f)
        {
            Invoke("AutoStartNextWave", nextWaveTime);
        }
        base.NoticeSpawnNextWave0(nextWaveTime, round, waveNum, difficultyMode);
    }

    /// <summary>
    /// Switches to combat music, then spawns only in stand-alone or single mode; in a multi-player
    /// session the timer changes only the audio.
    /// </summary>
    private void AutoStartNextWave()
    {
		if(Pve_audio)
		Pve_audio.CombatAudioPlay();

        if (ConfigSingle.stand_alone)
        {
            SpawnNextWave();
        }
        else
        {
            if (Netbase.Singleton.m_IsSingleMode)
            {
                SpawnNextWave();
            }
        }
    }

    /// <summary>
    /// Enum.Parse throws if the string is not a member name of PVE_DIFFICULTY_MODE. Known modes map
    /// to multipliers EASY 1, NORMAL 1.2 and HARD 1.5; any other member falls through to 1.0.
    /// </summary>
    public static float GetDifficultyModeUpgrade(string difficultyMode)
    {
        GameValueDefine.PVE_DIFFICULTY_MODE mode = (GameValueDefine.PVE_DIFFICULTY_MODE)System.Enum.Parse(typeof(GameValueDefine.PVE_DIFFICULTY_MODE), difficultyMode);

        switch (mode)
        {
            case GameValueDefine.PVE_DIFFICULTY_MODE.EASY:
                return 1f;
            case GameValueDefine.PVE_DIFFICULTY_MODE.NORMAL:
                return 1.2f;
            case GameValueDefine.PVE_DIFFICULTY_MODE.HARD:
                return 1.5f;
        }
        return 1.0f;
    }

    /// <summary>
    /// Removes the player from its group; once the group has no players it is destroyed and dropped
    /// from m_MonsterGroups. Trap grids clear that group ID when the group empties and when no
    /// group was registered, but not while other players remain.
    /// </summary>
    public override void PlayerDisconnected(PlayerInfo roleInfo)
    {
        if (roleInfo != null)
        {
            if (m_MonsterGroups.ContainsKey(roleInfo.m_GroupID))
            {
                MonsterGroup group = m_MonsterGroups[roleInfo.m_GroupID];
                group.OnPlayerDisconnected(roleInfo);
                if (group.m_PlayerList.Count == 0)
                {
                    group.DestroyGroup();
                    m_MonsterGroups.Remove(roleInfo.m_GroupID);
                    foreach (TrapGridComponent trapGrid in this.m_TrapGirds)
                    {
                        if (trapGrid != null)
                            trapGrid.DestroyGroup(roleInfo.m_GroupID);
                    }
                }
            }
            else
            {
                foreach (TrapGridComponent trapGrid in this.m_TrapGirds)
                {
                    if (trapGrid != null)
                        trapGrid.DestroyGroup(roleInfo.m_GroupID);
                }
            }
        }
    }

    /// <summary>
    /// Returns null, not an empty list, for an unknown group ID, so callers must check before
    /// iterating.
    /// </summary>
    public ArrayList GetMonsterListWithMonsterGroup(int groupID)
    {
        ArrayList ret = new ArrayList();
        if (m_MonsterGroups.ContainsKey(groupID))
        {
            MonsterGroup group = m_MonsterGroups[groupID];
            foreach (MonsterInfo monster in group.m_MonsterList.Values)
            {
                ret.Add(monster);
            }
           
            return ret;
        }
        return null;
    }

    public void OnNetWorkLoginGroupOk()
    {
        // Delays the difficulty request by 0.1 seconds through Invoke, which calls
        // GetDifficultyMode by name.
        Invoke("GetDifficultyMode", 0.1f);
    }
    private void GetDifficultyMode()
    {
        this.RPC("RPC_GetDifficultyMode", RPCMode.Server, SpawnPlayerInGroup.Instance.GetLocalPlayer());
    }

    public void OnDifficultyMode(GameValueDefine.PVE_DIFFICULTY_MODE mode)
    {
        // Fills the total-wave label from the first registered spawner's map info for the static
        // m_DifficultyMode; nothing happens without a spawner or an assigned label.
        if (MonsterSpawn.Instances.Count > 0 && warGUIPveTc.Instance.m_allWave)
        {
            warGUIPveTc.Instance.m_allWave.text = MonsterSpawn.Instances[0].m_MapSpawnMonsterInfo.GetAllWave((int)m_DifficultyMode).ToString();
        }
    }

    public void OnDifficultyMode(int mode)
    {
        OnDifficultyMode((GameValueDefine.PVE_DIFFICULTY_MODE)mode);
    }

    /// <summary>
    /// Spawning is allowed only when no wave coroutine is running and the group has no living
    /// monsters; a group ID with no group yet returns true so the first wave can start.
    /// </summary>
    public override bool IsCanSpawn(int groupId)
    {
        MonsterGroup group = MonsterSpawn.getMonsterGroup(groupId);
        if (group != null)
        {
            return (m_Spawning == false && 0 == group.GetAliveMonster());
        }
		return true;
    }


    public override void CltStartSpawnMonster()
    {
        // Returns until every monster resource is loaded, so the caller must try again later.
        if (!MonsterSpawn.IsAllMonsterLoadOk())
        {
            return;
        }

        PlayerInfo playerInfo = SpawnPlayerInGroup.Instance.GetLocalPlayerInfo();
        MonsterGroup monsterGroup = null;
        // Ensures the local player's group exists before SpawnNextWave, creating it with the
        // current difficulty mode.
        if (m_MonsterGroups.ContainsKey(playerInfo.m_GroupID))
        {
            monsterGroup = m_MonsterGroups[playerInfo.m_GroupID];
        }
        else
        {
            monsterGroup = new MonsterGroup(playerInfo.m_GroupID, (int)m_DifficultyMode);
            m_MonsterGroups.Add(playerInfo.m_GroupID, monsterGroup);
        }

        SpawnNextWave();
        // Starts the wave first, then collapses the door and starts combat music.
        StartSpawn();
    }

    public override void SyncFightState(int readyroleid, int ready, int total)
    {
        // Combat music starts only once every player has reported ready.
        if(ready == total)
        {
			if(Pve_audio)
			Pve_audio.CombatAudioPlay();
        }
    }
	public void SyncFightState(int type)
	{
		// Only type 3 acts: it resets m_GTimes and plays combat music; types 1 and 2 do nothing.
		switch(type)
		{
		case 1://准备
			break;
		case 2://战斗
			break;
		case 3://结束
			m_GTimes = 0;
			if(Pve_audio)
			Pve_audio.CombatAudioPlay();


			break;
			
		}
		return;
	}
    public override void StartSpawn()
    {
		// The door object must carry a DoorCon, since GetComponent is used without a check.
		if (Pve_door)
			Pve_door.GetComponent<DoorCon>().collapsed();
		if(Pve_audio)
		Pve_audio.CombatAudioPlay();
    }

    public void SyncMonster(MonsterInfo monsterInfo)
    {
        // Does nothing when MonsterSpawn.getMonsterGroup finds no group for the monster's group
        // ID; otherwise the local object ID and static difficulty mode are sent along with the
        // monster's data.
        MonsterGroup mg = MonsterSpawn.getMonsterGroup(monsterInfo.m_GroupID);
        if (mg != null)
        {
            SyncMonster(RoleInfo.SelfObjID, monsterInfo.m_RoleID, monsterInfo.objid, monsterInfo.m_Team, (int)monsterInfo.m_Camp, monsterInfo.m_MonsterPrefabName, (int)MonsterSpawnTF.m_DifficultyMode, monsterInfo.m_position, monsterInfo.m_BrainId, monsterInfo.m_PathId);
        }
    }

    public LinkedPointPathComponent GetLinkedPointPath(int pathId)
    {
        // First match wins, ground paths before flying paths; null means no path with that ID
        // exists.
        foreach (LinkedPointPathComponent path in m_PointPath)
        {
            if (path != null)
            {
                if(path.pathID == pathId)
                    return path;
            }
        }

        foreach (LinkedPointPathComponent path in m_PointPathFly)
        {
            if (path.pathID == pathId)
                return path;
        }

        return null;
    }

   
	/// <summary>
	/// Builds a monster locally from synced data. The group is chosen by the local player's group
	/// ID, not by an argument, and is created on first use with difficultyMode and the players of
	/// the local group. team is the wave index and also picks the SpawnMonsterInfo entry that
	/// supplies level, drop ID and path type.
	/// </summary>
	public override void SyncMonster(int player, long roleID, int objid, int team, int camp, string monsterPrefabName, int difficultyMode, Vector3 pos, int ai, int pathId)
    {
		if (warGUIcentre.Instance)
		{
			warGUIcentre.Instance.ShowWaveValue(team);
		}
        MonsterGroup monsterGroup = null;
		PlayerInfo playerInfo = SpawnPlayerInGroup.Instance.GetLocalPlayerInfo();
		if (playerInfo != null) {
			int groupId = playerInfo.m_GroupID;
			if (m_MonsterGroups.ContainsKey (groupId)) {
				monsterGroup = m_MonsterGroups [groupId];
			} else {
				monsterGroup = new MonsterGroup (groupId, difficultyMode);
				m_MonsterGroups.Add (groupId, monsterGroup);
                monsterGroup.SetPlayerList(SpawnPlayerInGroup.Instance.GetPlayerInfosInGroup(SpawnPlayerInGroup.Instance.GetLocalPlayer()));
			}
			// 刷怪
			if (monsterGroup != null) {
				// The prefab is looked up by name and spawned at the synced position with the
				// spawner's own rotation.
				GameObject monster = (GameObject)Spawner_c.Spawn (GetMonsterPrefabWithName (monsterPrefabName), pos, transform.rotation);
				// 启用行动组件
				try{
					monster.GetComponent<Locomotion_Base> ().enabled = true;
				}catch{
					UnityEngine.Debug.LogWarning ("There was no Locomotion Component in the Monster!" + monster.name);
				}
				
				// Registers the instance under objid, the same ID passed to the group below.
				ObjectExtend.RegObject (monster, objid);
				SpawnMonsterInfo smi = m_MapSpawnMonsterInfo.GetSpawnMonsterInfo (difficultyMode, team, monsterPrefabName);
				monsterGroup.SpawnMonster (player, roleID, objid, groupId, team, camp, monsterPrefabName, monster, 1);
				
				// 配置怪属性
				MonsterAttribute mo = monster.GetComponent<MonsterAttribute> ();
				if (mo) {
					mo.InitMonsterPrefab ();
					monster.GetComponent<Locomotion_Point> ().InitAnimation ();
					MonsterItem mi = MonsterInfoHelper.GetMonsterItem (mo.m_MonsterPrefabID);
					// DestroyMonster removes these two handlers, pairing with this subscription.
					mo.OnDoMonsterDead += new MonsterAttribute.DoMonsterDead (OnMonsterDead);
					mo.OnDoMonsterDestroy += new MonsterAttribute.DoMonsterDestroy (DestroyMonster);
					mo.InitMonsterAttribute (smi.MonsterLv, smi.DropId, difficultyMode);

					// 获取怪物AI组件
					MonsterBrain[] brains = monster.GetComponents<MonsterBrain> ();
					// A prefab without brains gets one added from the ai ID; otherwise the first
					// existing brain whose ID equals ai is configured, and if none matches no
					// brain is set up.
					if (brains.Length == 0) {
						// 添加怪物AI组件
						MonsterBrain newBrain = GetAIClass ((MonsterBrain.MonstersBrainID)ai, monster);
						SetTheBrainData (newBrain, pathId, mi, smi, pos, ai);
					} else {
						foreach (MonsterBrain brain in brains) {
							if (ai == (int)brain.m_MonsterBrainID) {
								SetTheBrainData (brain, pathId, mi, smi, pos, ai);
								break;
							}
						}
					}
				}
			}
		} else {
			UnityEngine.Debug.LogWarning ("There is no spawnPlayerInGroup !");
		}
    }

    private MonsterBrain GetAIClass(MonsterBrain.MonstersBrainID ai, GameObject instantiateMonster)
    {
        // Each listed ID adds a new brain component to the monster; IDs not listed return null.
        switch (ai)
        {
            case MonsterBrain.MonstersBrainID.MB_FollowAttack:
                return instantiateMonster.AddComponent<Behave_SW_FollowAttack>();
            case MonsterBrain.MonstersBrainID.MB_HitAndRun:
                return instantiateMonster.AddComponent<Behave_SW_HitAndRun>();
            case MonsterBrain.MonstersBrainID.MB_BossBrain:
                return instantiateMonster.AddComponent<Behave_SW_BossAroundAndAttack>();
            case MonsterBrain.MonstersBrainID.MB_HealthAndRun:
                return instantiateMonster.AddComponent<Behave_SW_HealthAndRun>();
            case MonsterBrain.MonstersBrainID.MB_HelpSkillAndFollowAttack:
                return instantiateMonster.AddComponent<Behave_SW_HealthAndRun>();
            case MonsterBrain.MonstersBrainID.MB_ExplosionAndFollowAttack:
                return instantiateMonster.AddComponent<Behave_SW_ExplosionAndFollowAttack>();
            case MonsterBrain.MonstersBrainID.MB_AroundAndFollowAttack:
                return instantiateMonster.AddComponent<Behave_SW_AroundAndFollowAttack>();
            default:
                return null;
        }
    }

    public void SetTheBrainData(MonsterBrain brain, int pathId, MonsterItem item, SpawnMonsterInfo smi, Vector3 pos, int ai)
    {
        // Gives the brain m_MonsterTarget's transform (or null when unset), the path resolved from
        // pathId, the entry's path type and the spawn position.
        brain.enabled = true;
        LinkedPointPathComponent path = GetLinkedPointPath(pathId);
        Transform t = null;
        if (this.m_MonsterTarget != null)
        {
            t = this.m_MonsterTarget.transform;
        }
        brain.SetTargetAndPath(t, smi.PathType, path, pos);
        brain.m_MonsterBrainID = (MonsterBrain.MonstersBrainID)ai;
        if (item != null)
        {
            
            // The flying archer is the only prefab flagged as flying; ranges come from the
            // MonsterItem, and a null item leaves them unset.
            if (item.id == StaticData.MonsterPrefabID.MA_Archer_Fly)
            {
                brain.m_IsFly = true;
            }
            brain.SetTheRange(item.viewRange, item.helpRange, item.fightRange, item.maxFollowDis);
        }
    }
    public void OnMonsterCross ( MonsterAttribute monster )
    {
        // Hands the crossing to the group of the monster's owning player; without a player or a
        // registered group nothing happens.
        if(!monster)
           return;
		MonsterGroup monsterGroup = null;
        if (monster.m_Player != null)
        {
            if (m_MonsterGroups.ContainsKey(monster.m_Player.m_GroupID))
            {
                monsterGroup = m_MonsterGroups[monster.m_Player.m_GroupID];
            }
            if (monsterGroup != null)
            {
                monsterGroup.OnMonsterCross(monster);
            }
        }
    }

    public override void OnMonsterDead(MonsterAttribute monster)
    {
        // Acts only after the spawning coroutine has finished and the group has no monsters left,
        // so deaths during a wave change nothing here.
        if (!m_Spawning)
        {
            MonsterGroup group = MonsterSpawn.getMonsterGroup();
            if (group == null)
                return;
            if (group.m_MonsterList.Count == 0)
            {
                // 判断怪物是否刷完了
                if (m_CurSpawnMonsterInfoIndex >= m_MapSpawnMonsterInfo.GetSpawnMonsterInfos((int)m_DifficultyMode).Count)
                {
                    // 游戏结束
                    // 杀死所有的怪后，怪群完成
                    string killedMonsterIDSTR = group.GetKilledMonsterIDStr();
                    
                    // With five waves the index is 5 after the last one, and 5 >= 5 ends the game;
                    // resetting it to zero first lets the next run start from the first wave.
                    m_CurSpawnMonsterInfoIndex = 0;
                    PlayerInfo playerInfo = SpawnPlayerInGroup.Instance.GetLocalPlayerInfo();
                    SpawnPlayerInGroup.Instance.SendGameOver(warGUIcentre.Instance._watchmenHpCurValue, (int)playerInfo.CrystalCur, killedMonsterIDSTR);//怪物组刷完了，就发送游戏结束
                    m_AutoSpawnNextTime = 0;
                    m_Spawning = false;
                }
                else
                {
                    // 判断是否设置自动刷下一个怪
                    if (m_AutoSpawnNextTime > 0)
                    {
                        // OnAutoSpawnNext still goes through SpawnNextWave, so it spawns only if
                        // IsCanSpawn allows.
                        Invoke("OnAutoSpawnNext", m_AutoSpawnNextTime);
                    }
                    // The next-wave notice is sent only while the guard still has HP left.
                    if (warGUIcentre.Instance._watchmenHpCurValue > 0)
                    {
						SpawnPlayerInGroup.Instance.NoticeSpawnNextWave((int)m_AutoSpawnNextTime, m_CurSpawnMonsterInfoIndex, (int)m_DifficultyMode);
                    }
                }
            }
        }
    }

    void OnAutoSpawnNext()
    {
        SpawnNextWave();
    }

    public void DestroyMonster(MonsterAttribute monster)
    {
        if (!monster)
            return;
        // Removing newly created delegates works because delegate equality compares target and
        // method, so these undo the subscriptions made in SyncMonster.
        monster.OnDoMonsterDead -= new MonsterAttribute.DoMonsterDead(OnMonsterDead);
        monster.OnDoMonsterDestroy -= new MonsterAttribute.DoMonsterDestroy(DestroyMonster);
    }


	public override void SyncReplayGameClt(int guardHP, int allHP)
	{
		// Cancels any pending CheckChoice invoke before restarting the GUI for the replay.
		CancelInvoke("CheckChoice");

        warGUIraceSelect.Instance._tempobj = null;
		warGUIcentre.Instance.GUIStartSwicth = true;
		if (warGUIcentre.Instance.GUIStartSwicth)
			warGUIcentre.Instance.GUIStart();

        PlayerInfo playerInfo = SpawnPlayerInGroup.Instance.GetLocalPlayerInfo();
		
		// bloodScale stays zero, so the progress bar receives 0 as its second argument.
		float bloodScale = 0.0f;
		
		warGUIPveTc.Instance.m_defendSchedule.SetGuardHPProgress(guardHP, (int)bloodScale, allHP);

        warGUI.showGameObj(warGUIPveOverPanel.Instance.gameObject, false);
		
	}

    public IEnumerator WaitToAutoStart(float time)
    {
        // m_Waiting lets a wave started earlier cancel this one: SpawnNextWave clears it, so after
        // the delay nothing spawns unless the flag is still set and no wave is running.
        m_Waiting = true;
        yield return new WaitForSeconds(time);
        if ((!m_Spawning) && m_Waiting)
        {
            SpawnNextWave();
        }
       
    }

    public void SpawnNextWave()
    {
		// 根据怪物组是否有怪物判断是否可刷新
		if (IsCanSpawn (SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_GroupID))
		{
            // Clearing m_Waiting cancels any pending WaitToAutoStart; -1 tells SpawnMonster to
            // keep the current wave index.
            m_GTimes = 0;
			m_Waiting = false;
			StartCoroutine (SpawnMonster (-1));
		}
		
    }

    /// <summary>
    /// Set by WaitToAutoStart and cleared by SpawnNextWave when a wave begins.
    /// </summary>
    private bool m_Waiting = false;

    /// <summary>
    /// Index of the wave being or next to be spawned; SpawnMonster advances it after each wave and
    /// OnMonsterDead compares it with the wave count. A value of -1 makes SpawnMonster do nothing.
    /// </summary>
    private int m_CurSpawnMonsterInfoIndex = 0;
    /// <summary>
    /// Counts repetitions of the current SpawnMonsterInfo entry and is reset to zero after each
    /// entry.
    /// </summary>
    private int m_CurTeamMonsterCount = 0;
    /// <summary>
    /// Spawns one wave: a wavId of 0 or more jumps to that wave, -1 continues from the current
    /// index. The outer loop clears m_Spawning at the end of its body, so one call spawns at most
    /// one wave.
    /// </summary>
    IEnumerator SpawnMonster(int wavId )
    {
        if (m_CurSpawnMonsterInfoIndex != -1)
        {
            m_Spawning = true;
            float nextCountTime = 1;
            if (wavId >= 0)
            {
                m_CurSpawnMonsterInfoIndex = wavId;
            }
            List<SpawnMonsterInfo> waveInfos = m_MapSpawnMonsterInfo.GetSpawnMonsterInfos((int)m_DifficultyMode, m_CurSpawnMonsterInfoIndex);

            while (m_Spawning)
            {
                SpawnMonsterInfo smLast = null;
                foreach (SpawnMonsterInfo smi in waveInfos)
                {
                    // Pre-increment makes the body run SpawnCount times: with SpawnCount 3 the
                    // counter takes 1, 2, 3, then 4 ends the loop.
                    while (++m_CurTeamMonsterCount <= smi.SpawnCount)
                    {
                        int count = smi.MonsterNames.Length;
                        // Spreads the entry's SpawnTime over all its monsters: SpawnTime 12,
                        // SpawnCount 3 and two names give 12 / (3 * 2) = 2 seconds between spawns.
                        nextCountTime = smi.SpawnTime / (smi.SpawnCount * count);

                        foreach ( string monsterName in smi.MonsterNames)
                        {
                            // 获取怪数量
                            MonsterInfo monster = new MonsterInfo();
                            monster.m_GroupID = SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_GroupID;
                            monster.m_Team = m_CurSpawnMonsterInfoIndex;
							monster.m_MonsterPrefabName = monsterName;
							monster.m_Camp = PlayerCamp.playerCamp.PC_Monster;
                            monster.m_position = smi.GetPosition();
                            // Each monster gets a new object ID, and m_Team carries the wave index
                            // that SyncMonster uses to show the wave and pick its entry.
                            monster.objid = RoleInfo.AllocateRoleID();
                            monster.m_PathId = smi.GetSpawnMonsterPathId(monsterName);
                            monster.m_BrainId = smi.GetSpawnMonsterBrainId(monsterName);
                            SyncMonster(monster);
                            yield return new WaitForSeconds(nextCountTime);
                            if (!m_Spawning)
                                yield return null;

                        }
                    }
                    m_CurTeamMonsterCount = 0;
                    // After all repetitions of an entry, the coroutine waits the entry's NextTime
                    // before the next entry.
                    yield return new WaitForSeconds(smi.NextTime);

                    smLast = smi;
                }
                // The index moves past the finished wave; if the last entry has a positive
                // NextTime, NoticeSpawnNextWave0 schedules the automatic start of the next wave.
                m_CurSpawnMonsterInfoIndex++;
                if (smLast != null && smLast.NextTime > 0)
                {
                    NoticeSpawnNextWave0(smLast.NextTime, 0, m_CurSpawnMonsterInfoIndex, (int)m_DifficultyMode);

                }

                // Clearing m_Spawning ends the loop and lets IsCanSpawn and OnMonsterDead act once
                // the monsters are dead.
                m_Spawning = false;
            }
        }
    }
}
