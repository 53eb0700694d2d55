/*
 * Marks the area monsters march toward and restores roles standing in it. Its trigger keeps a list
 * of roles inside, healing their HP and MP every second through the ResumeHPMP coroutine started
 * in Awake, and toggles the local hero-select button by whether the local role is full. A monster
 * entering the trigger spawns an attack effect and lowers the guard's HP, locally in stand-alone
 * or single mode and through a server RPC otherwise. The UpdateGuardHP overloads apply damage to a
 * group's guard value and refresh the guard display, ending a stand-alone game once. Instances
 * register themselves in the static insts list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterTargetPosition : MonoBehaviour {

    #region  Members
    public Transform m_GuardinAngel;

    public GameObject m_AttackEffect;

    /// <summary>
    /// Filled in Awake and emptied in OnDestroy; Instance returns the first entry or null.
    /// </summary>
    public static List<MonsterTargetPosition> insts = new List<MonsterTargetPosition>();

    /// <summary>
    /// Receives every collider entering the trigger, with null when the collider carries no
    /// RoleAttribute.
    /// </summary>
    private TriggerEnterEvent OnRoleTriggerEnter;
    #endregion

    public void AddTriggerEnterEvent(TriggerEnterEvent roleTriggerEnter)
    {
        OnRoleTriggerEnter += roleTriggerEnter;
    }
    
    public void DecTriggerEnterEvent(TriggerEnterEvent roleTriggerEnter)
    {
        OnRoleTriggerEnter -= roleTriggerEnter;
    }

    public static List<MonsterTargetPosition> Instances
    {
        get
        {
            return insts;
        }
    }
	public static MonsterTargetPosition Instance
	{
		get
		{
			if( insts.Count > 0 )
			{
				return insts[0];
			}
			return null;
		}
	}
	
	#region MonoBehaviour base functions
	private void Awake()
	{
		if( !insts.Contains(this) )
		{
			insts.Add( this );
		}
        // The resume loop runs for the component's lifetime, ticking once per second.
        StartCoroutine(ResumeHPMP());
	}
	private void OnDestroy()
	{
		if( insts.Contains(this) )
		{
			insts.Remove( this );
		}
    }
    #endregion

    #region HPMP resume
    public int m_MaxCount = 20;

    /// <summary>
    /// Roles currently inside the trigger; each is subscribed to OnRoleDestroyed while listed, so
    /// destroyed roles drop out.
    /// </summary>
    private ArrayList m_RoleResumeHPMP = new ArrayList();

    /// <summary>
    /// Values below 1 act as fractions of the role's maximum; values of 1 or more are flat amounts
    /// per tick.
    /// </summary>
    public float m_ResumeHPPerSec = 0.2f;

    public float m_ResumeMPPerSec = 0.2f;

    public void OnRoleDestroyed(RoleAttributeBase role)
    {
        if (m_RoleResumeHPMP.Contains(role))
        {
            m_RoleResumeHPMP.Remove(role);
        }
    }

    protected void OnTriggerEnter(Collider other)
    {
        RoleAttribute role = other.collider.gameObject.GetComponent<RoleAttribute>();

        // A role is added only once; in a networked session that is not single mode the server is
        // told of the entry by the owning player's objid.
        if (role && !m_RoleResumeHPMP.Contains(role))
        {
            m_RoleResumeHPMP.Add(role);
            role.OnRoleDestroyed += new RoleAttributeBase.OnRoleDestroy(OnRoleDestroyed);
            if (ConfigSingle.Instance != null && !ConfigSingle.Instance.m_stand_alone)
            {
                if (!Netbase.Singleton.m_IsSingleMode)
                {
                    this.RPC("RPC_OnTriggerEnter", RPCMode.Server, 0, role.m_Player.objid);
                }
            }
           
        }
        if (OnRoleTriggerEnter != null)
        {
            OnRoleTriggerEnter(role);
        }

        MonsterAttribute monster = other.collider.gameObject.GetComponent<MonsterAttribute>();
        if (monster)
        {
            if (m_AttackEffect)
            {
                // The effect spawns at m_GuardinAngel, which must be assigned whenever an effect
                // is set.
                GameObject.Instantiate(m_AttackEffect, m_GuardinAngel.position, m_GuardinAngel.rotation);
            }
            OnMonsterCross( monster );
        }
    }
    public bool IsInProtected(RoleAttributeBase role)
    {
        return m_RoleResumeHPMP.Contains(role);
    }
    public void UpdateGuardHP(int groupId, float monsterReduceHP, int roleHP)
    {
        MonsterGroup group = MonsterSpawn.getMonsterGroup(groupId);
        if (group != null)
        {
            // Fractions carry between hits: guardFloatEnd 0.5 plus a reduction of 2.7 gives 3.2,
            // so 3 comes off guardHPBase and 0.2 is kept; the base never drops below zero.
            float guardHPFloat = monsterReduceHP + group.guardFloatEnd + roleHP;
            int guardHPInt = (int)guardHPFloat;
            group.guardFloatEnd = guardHPFloat - guardHPInt;
            group.guardHPBase -= guardHPInt;
            if (group.guardHPBase < 0)
                group.guardHPBase = 0;
        }
    }
    public void UpdateGuardHP(int hpCur, int guardHP)
    {
        if (warGUIcentre.Instance)
        {
			// The isOver flag makes the stand-alone defeat screen and failure log fire only the
			// first time the HP reaches zero.
			if (hpCur <= 0 && isOver==false && ConfigSingle.Instance && ConfigSingle.Instance.m_stand_alone)
			{
				print ("come to game over ++++++++++");
                warGUIcentre.Instance.PveGameOver(1, 0, 0, 0, 0, 0, 0, 0, 0, 0f,
                                  0, 0, 0f, Netbase.Singleton.m_MapID, (int)MonsterSpawnTF.m_DifficultyMode, 0, 0, "");
                string battleClassify = "塔防";
                MapInfo map = MapInfoHelper.GetMapInfo(GameValueDefine.PVP_PVE.PVE, Netbase.Singleton.m_MapID);
                if (map != null)
                {
                    string battleValue = map.name;
                    Debug.Log("++RPC_SyncPveResult++++++++++++" + battleClassify + "\t" + battleValue);
                    LogData.LogBattleFailed(GameValueDefine.PVP_PVE.PVE.ToString(), battleClassify, "", battleValue, "", "");

                }
                isOver = true;
			}
            warGUIcentre.Instance.SetWatchmenHp(hpCur, guardHP);
        }
        else
        {
            Debug.LogWarning("There is no warGUIcentre.Instance !");
        }

        // bloodScale stays zero, so the progress bar's second argument is 0.
        float bloodScale = 0.0f;
        if (warGUIPveTc.Instance)
            warGUIPveTc.Instance.m_defendSchedule.SetGuardHPProgress(hpCur, (int)bloodScale, guardHP);
    }


    protected void OnTriggerExit(Collider other)
    {
        RoleAttribute role = other.collider.gameObject.GetComponent<RoleAttribute>();
        // Leaving undoes the entry: the role is removed and unsubscribed, the local player's
        // hero-select button is turned off, and in multi-player mode the server is notified.
        if (role && m_RoleResumeHPMP.Contains(role))
        {
            m_RoleResumeHPMP.Remove(role);
            role.OnRoleDestroyed -= new RoleAttributeBase.OnRoleDestroy(OnRoleDestroyed);
            if (Netbase.Singleton.m_IsSingleMode)
            {
				if(role.IsMine() && warGUIStarting.Instance)
				{
					warGUIStarting.Instance._switchHeroSelectButton(false);
				}
            }
            else
            {
				if(role.IsMine() && warGUIStarting.Instance)
				{
					warGUIStarting.Instance._switchHeroSelectButton(false);
				}
                this.RPC("RPC_OnTriggerExit", RPCMode.Server, 0, role.m_Player.objid);
            }
           
        }
    }

    public void SendExit(RoleAttributeBase roleAttribute)
    {
        if (roleAttribute)
        {
            // Only the local player's role is removed here, and the server is notified outside
            // single mode.
            if (roleAttribute.IsMine())
            {
                if (m_RoleResumeHPMP.Contains(roleAttribute))
                {
                    m_RoleResumeHPMP.Remove(roleAttribute);
                    if (!Netbase.Singleton.m_IsSingleMode)
                    {
                        this.RPC("RPC_OnTriggerExit", RPCMode.Server, 0, roleAttribute.m_Player.objid);
                    }

                }
            }
        }
    }

    IEnumerator ResumeHPMP()
    {
        while (true)
        {
			if( m_RoleResumeHPMP.Count <= 0  && warGUIStarting.Instance)
			{
				warGUIStarting.Instance._switchHeroSelectButton(false);
			}
            // ToArray copies the list so entries can be removed during the loop.
            foreach (RoleAttributeBase roleAttribute in m_RoleResumeHPMP.ToArray())
            {
                if (roleAttribute)
                {
                    float hpResume = m_ResumeHPPerSec;
                    float mpResume = m_ResumeMPPerSec;
                    // With 0.2 per second and HPMax 500, 0.2 * 500 = 100 HP is restored per tick.
                    if (hpResume < 1)
                        hpResume = m_ResumeHPPerSec * roleAttribute.m_HPMax;
                    if (mpResume < 1)
                        mpResume = m_ResumeMPPerSec * roleAttribute.m_MPMax;
                    roleAttribute.ResumeHPMP(hpResume, mpResume);

					// The hero-select button is enabled only while the local role is at full HP
					// and MP, and disabled otherwise or when no role is inside.
					if(roleAttribute.IsMine() && roleAttribute.m_HPMax == roleAttribute.HPCur && roleAttribute.MPCur == roleAttribute.m_MPMax)
					{
						if(warGUIStarting.Instance)
						{
							warGUIStarting.Instance._switchHeroSelectButton(true);
						}
					}
					else if(roleAttribute.IsMine() && warGUIStarting.Instance)
					{
						warGUIStarting.Instance._switchHeroSelectButton(false);
					}

                }
                else
                {
                    // Entries whose object has been destroyed are removed from the list.
                    m_RoleResumeHPMP.Remove(roleAttribute);
                    roleAttribute.OnRoleDestroyed -= new RoleAttributeBase.OnRoleDestroy(OnRoleDestroyed);
                }
            }
            yield return new WaitForSeconds(1f);

        }
    }

	#endregion

    private bool isOver;

    private void CheckGameIsOver(int guardCurHp, int groupId)
    {
    }

    private void OnMonsterCross(MonsterAttribute monster)
    {
        // Stand-alone and single mode apply the crossing here; otherwise the server is asked via
        // RPC with the monster owner's objid.
        if (ConfigSingle.Instance != null && ConfigSingle.Instance.m_stand_alone)
        {
            OnDoMonsterCross(monster);
        }
        else if (Netbase.Singleton.m_IsSingleMode)
        {
            OnDoMonsterCross(monster);
        }
        else
        {
            this.RPC("RPC_OnMonsterCross", RPCMode.Server, monster.m_Player.objid);
        }
    }
    
    private void OnDoMonsterCross(MonsterAttribute monster)
    {
        if (monster)
        {
            monster.OnCrossTargetPosition();
            // The reduction is truncated to int: guard HP 100 and a reduction of 7.5 leave 93.
            int guardCurHp = warGUIcentre.Instance._watchmenHpCurValue - (int)monster.monsterTypeReduceHp;
            UpdateGuardHP(guardCurHp, warGUIcentre.Instance._watchmenHpMaxValue);
        }
        else
        {
            RoleInfo.DelInRoleList(monster.m_Player);
        }
    }
}
