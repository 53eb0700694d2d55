/*
 * Connects a role's skill components to player input and to the server. Init builds an
 * id-to-component map from the main skill and the m_RoleSkills id list, and every [RPC] handler
 * uses that map to find its skill. Fire and shortcut keys act on m_EnableSkillComponent, the
 * active skill. When any other skill ends, control returns to m_CurSkillComponent, the main skill.
 * Skill stages (fire down, incant, discharge, piece creation, hit accounting) go to the server by
 * RPC and come back through the handlers. In anger mode a skill is sent as its shortcut slot, 0
 * for default skills; otherwise it is sent as its RSID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Protocol;
using StaticData;
using GameEnum;
public class RoleSkillControl : MonoBehaviour {

	/// <summary>
	/// Becomes m_CurSkillComponent and the first enabled skill in Init, and is the first entry put
	/// into m_RoleSkillList.
	/// </summary>
	public RS_SkillBase m_MainSkillComponent;
	public RS_SkillBase m_OffSkillComponent;
	/// <summary>
	/// Base skill that OnRoleUseSkillEnd falls back to. CheckAutoFire only repeats fire while this
	/// is also the enabled skill.
	/// </summary>
	private RS_SkillBase m_CurSkillComponent;
	/// <summary>
	/// Skill that receives left fire down and up. UseSkill_C replaces it, and OnRoleUseSkillEnd
	/// resets it to the base skill.
	/// </summary>
	private RS_SkillBase m_EnableSkillComponent;
	public RoleAttributeBase m_RoleAttribute;
	public RoleAttributeBase m_TargetAttribute;
	public GameObjectQuote m_GameObjectQuote;
	public PlayerInPut m_PlayerInput;
	
	public TrapSkillControl m_TrapSkillControl;
	/// <summary>
	/// Ordered skill ids. Outside anger mode the shortcut key is an index into this list, and
	/// GetSkillConMP uses the same index.
	/// </summary>
	private List<RoleSkills> m_RoleSkills = new List<RoleSkills>();//首先列出该角色必备的技能
	/// <summary>
	/// Rebuilt by Init. Holds only ids that have a matching component, so lookups of other ids give
	/// null through GetSkillComponent.
	/// </summary>
	private Dictionary<RoleSkills, RS_SkillBase> m_RoleSkillList = new Dictionary<RoleSkills, RS_SkillBase>();//备选的技能
	/// <summary>
	/// Anger-mode slot (key + 1) to skill id. RPC_AddSkill fills it and RPC_DelSkill empties it.
	/// </summary>
	public Dictionary<int,RoleSkills> m_ActivateSkillList = new Dictionary<int, RoleSkills>();//怒气激活技能列表
	/// <summary>
	/// True between left fire down and up. CheckAutoFire and OnRoleUseSkillEnd read it to keep
	/// firing while the button is held.
	/// </summary>
	public bool m_FireDown = false;
    bool m_TelescopeOpen = false;//开启望远镜
	/// <summary>
	/// Set before the guide check, so a later Init call never registers the callbacks a second
	/// time.
	/// </summary>
	private bool m_RegCallBack = false;//是否注册过了控制键回掉

    /// <summary>
    /// Flipped between 0 and 1 by each SwitchSkill call, starting from 0.
    /// </summary>
    private int switchState = 0;
    /// <summary>
    /// Raised by OnRoleUseSkillEnd for every ended skill, the base skill included.
    /// </summary>
    private event UseSkillEndEvent OnUseSkillEnd;
	public bool m_FireDownIng = false;
	/// <summary>
	/// Guards against a second CheckAutoFire coroutine while one is already looping.
	/// </summary>
	private bool m_AutoFiring = false;

	private Transform TempTransform;
	private float TempNowDis;
	private float TempFOV;
	private float TempFOVDamping;
	private float TempNear;

	void Awake ()
	{
		// The delay lets SetSkillList or Init(RoleSkills[]) supply ids first. Init(RoleSkills[])
		// cancels this call; SetSkillList does not, so Init may run again, which is why Init
		// clears the map first.
		Invoke("Init",0.1f);
	}
	public void SetSkillList(string[] skills)
	{
		// An empty array keeps the previous id list, but Init still runs. Each entry must parse as
		// an integer, or int.Parse throws. For example {"3","7"} becomes [(RoleSkills)3,
		// (RoleSkills)7].
		if (skills.Length > 0)
		{
			RoleSkills[] list = new RoleSkills[skills.Length];
			for (int i = 0; i < skills.Length; i++)
			{
				list[i] = (RoleSkills)int.Parse(skills[i]);
			}
			m_RoleSkills.Clear();
			m_RoleSkills.AddRange(list);
		}
		Init();
	}

	public bool IsHaveSkill( RoleSkills skillID )
	{
		// Searches the id list rather than the component map, so it returns true even for an id
		// whose component was not found.
		foreach (RoleSkills skill in m_RoleSkills)
		{
			if(skill == skillID)
			{
				return true;
			}
		}
		return false;
	}
	
	void Init()
	{
		// Clearing first lets Init run several times and rebuild the same map without
		// duplicate-key errors.
		m_RoleSkillList.Clear();
		m_CurSkillComponent = m_MainSkillComponent;
		if (m_CurSkillComponent != null)
		{
			m_EnableSkillComponent = m_CurSkillComponent;
			m_EnableSkillComponent.EnableSkill();
		}
		if (null == m_TrapSkillControl)
		{
			m_TrapSkillControl = GetComponent<TrapSkillControl>();
		}
		if (null == m_GameObjectQuote)
		{
			m_GameObjectQuote = GetComponent<GameObjectQuote>();
		}
		if (m_RoleAttribute == null)
		{
			m_RoleAttribute = GetComponent<RoleAttributeBase>();
			if (m_RoleAttribute == null)
			{
				Debug.LogError("Must Set a RoleAttribute Component to the player!");
			}
		}
		// The main skill goes in first, and the ContainsKey check below keeps it if m_RoleSkills
		// repeats its id.
		if (m_MainSkillComponent != null)
		{
			m_RoleSkillList.Add(m_MainSkillComponent.RSID, m_MainSkillComponent);
		}
		if (m_RoleSkills != null)
		{
			// All components deriving from RS_SkillBase on this object; each id is matched against
			// these.
			RS_SkillBase[] skillBase = GetComponents<RS_SkillBase>();//获取所有的技能组件
			for (int i = 0; i < m_RoleSkills.Count; i++)
			{
				RS_SkillBase skill = GetSkillComponentById(m_RoleSkills[i],skillBase);
				if (skill != null)
				{
                    if (!m_RoleSkillList.ContainsKey(m_RoleSkills[i]))
                    {
                        m_RoleSkillList.Add(m_RoleSkills[i], skill);
                    }
				}
				else
				{
					// The id stays in m_RoleSkills, so shortcut indices keep their positions, but
					// GetSkillComponent returns null for it.
					Debug.LogWarning("The roleSkill id is " + m_RoleSkills[i] + " is not normal!" + this);
				}
			}
		}
		// Only the locally owned role takes input callbacks; other roles are driven by RPCs alone.
		if (m_RoleAttribute.IsMine())
		{
			m_PlayerInput = GetComponent<PlayerInPut>();
			RegInputCallBack();
		}
		// OnChangeShortCut may turn this off; every input handler returns early while it is false.
		enabled = true;
	}
	/// <summary>
	/// 获取技能组件
	/// </summary>
	/// <param name="skillId"></param>
	/// <param name="skills"></param>
	/// <returns></returns>
	public RS_SkillBase GetSkillComponentById(RoleSkills skillId,RS_SkillBase[] skills)//获取角色的技能组件
	{
		// Returns the first component whose RSID matches, or null when none does.
		foreach(RS_SkillBase sk in skills)
		{
			if(sk.RSID == skillId)
			{
				return sk;
			}
		}
		return null;
	}
	/// <summary>
	/// 设置技能列表
	/// </summary>
	/// <param name="skills"></param>
	public void Init(RoleSkills[] skills)
	{
		m_RoleSkills.Clear();
		m_RoleSkills.AddRange(skills);
		// Stops the delayed Init from Awake, so the list set here is not built a second time.
		CancelInvoke("Init");
		Init();
		
	}
	private void RegInputCallBack()
	{
		// With no PlayerInPut, nothing is registered and m_RegCallBack stays false, so a later
		// Init can try again.
		if (m_PlayerInput == null)
		{
			return;
		}
		if (!m_RegCallBack)
		{
			m_RegCallBack = true;
            m_PlayerInput.SetPlayerFireDown(OnKeyFireLeftDown);
            m_PlayerInput.SetPlayerFireUp(OnKeyFireLeftUp);
            bool isCompleted = UserDataHelper.GetPrivateUserData().IsCompletedGuide(GuideID.GUIDE_AI_OPERATE);
            // Fire keys always work, but shortcut keys are wired only after the AI-operate guide
            // is completed.
            if (isCompleted == false)
            {
                return;
            }
			m_PlayerInput.SetPlayerShortCutDown(OnKeyShortCutDown);
		}
	}
    /// <summary>
    /// 获取技能列表
    /// </summary>
    /// <returns></returns>
    public RS_SkillBase[] GetSkills()
    {
        // The array follows dictionary enumeration order, not the order of m_RoleSkills.
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        foreach(RS_SkillBase skill in m_RoleSkillList.Values)
        {
            list.Add(skill);
        }
        // Returns null instead of an empty array, so callers must check for null.
        if (list.Count > 0)
        {
            return (RS_SkillBase[])list.ToArray(typeof(RS_SkillBase));
        }
        return null;
    }
	/// <summary>
	/// 获取角色身上的技能组件
	/// </summary>
	/// <param name="skillID">技能枚举</param>
	/// <returns></returns>
	public RS_SkillBase GetSkillComponent(RoleSkills skillID)//获取角色身上的技能组件
	{
		// Null for any id without a component; all RPC handlers rely on this to ignore unknown
		// ids.
		if (m_RoleSkillList.ContainsKey(skillID))
		{
			return m_RoleSkillList[skillID];
		}
		else
		{
			return null;
		}
		
	}

	public void SelectTarget(ObjAttribute obj, RaycastHit hit)
	{

	}
	public void SelectNoneTarget(Transform trans)
	{

	}
	public void UseSkill_C(RoleSkills skillID)
	{
		// Skills are ignored while the character rides the Skate carrier. The object must have a
		// CharacterOperateDriving component.
		if (GetComponent<CharacterOperateDriving>().m_Carrier == CharacterOperateDriving.Carrier.Skate)
		{
			return;
		}
		RS_SkillBase skill = GetSkillComponent(skillID);
		// Only skills with a shortcut number above zero can be chosen this way.
		if (skill != null && skill.m_ShortCutNum > 0)
		{
			SkillReturn ret = skill.CheckCanUseSkill();
			if (ret == SkillReturn.SR_OK)
			{
				if (m_EnableSkillComponent != null)
				{
					// The previous active skill is finished with OnDischargeOk before the new one
					// takes over.
					m_EnableSkillComponent.OnDischargeOk();
				}
				m_EnableSkillComponent = skill;
				if (m_EnableSkillComponent.m_SwitchSkill)
				{
					SwitchSkill(skill);
				}
				m_EnableSkillComponent.EnableSkill();
			}
			else if ( !skill.m_DefaultSkill )
			{
				// A failed non-default skill reports its error only on the owner's client; default
				// skills fail without a message.
				if (m_RoleAttribute.IsMine())
				{
					skill.OnFireDownErr(ret);
				}
			}
		}
	}

	/// <summary>
	/// 切换技能
	/// </summary>
	/// <param name="skill"></param>
	public void SwitchSkill( RS_SkillBase skill )
	{
		// Only flips switchState, 1 to 0 or 0 to 1, so two calls restore the original value.
		if ( switchState == 1 )
		{
			switchState = 0;
            if (null != warGUIcentre.Instance)
            {
            }
		}
		else
		{
			switchState = 1;
            if (null != warGUIcentre.Instance)
            {
            }
		}
	}
	/// <summary>
	/// 增加使用技能结束事件
	/// </summary>
	/// <param name="useSkillEnd"></param>
	public void AddUseSkillEndEvent(UseSkillEndEvent useSkillEnd)
	{
		// Handlers get the ended skill from OnRoleUseSkillEnd.
		OnUseSkillEnd += useSkillEnd;
	}
	/// <summary>
	/// 减少使用技能结束事件
	/// </summary>
	/// <param name="useSkillEnd"></param>
	public void DecUseSkillEndEvent(UseSkillEndEvent useSkillEnd)
	{
		OnUseSkillEnd -= useSkillEnd;
	}
	public void OnRoleUseSkillEnd(RS_SkillBase skill)
	{
		// The base skill is never disabled here. Any other skill is disabled and, if it was
		// active, is replaced by the base skill.
		if (skill != m_CurSkillComponent)
		{
			skill.DisableSkill();
			if (skill == m_EnableSkillComponent && m_CurSkillComponent != null)
			{
                m_EnableSkillComponent = m_CurSkillComponent;
				m_EnableSkillComponent.EnableSkill();
				// If fire is still held and the base skill has m_UpDestroyPiece set, the base
				// skill is pressed again, so holding the button carries on after the other skill
				// ends.
				if (m_FireDown && m_EnableSkillComponent.m_UpDestroyPiece)
				{
					m_EnableSkillComponent.FireDown();
				}
			}
		}
		if (OnUseSkillEnd != null)
		{
			OnUseSkillEnd(skill);
		}

	}

	public void OnChangeShortCut(bool en)
	{
		if (en)
		{
			// en true clears the trap-setting state and en false sets it.
			if (m_RoleAttribute.m_Player != null && m_RoleAttribute.m_Player is PlayerInfo)
			{
				(m_RoleAttribute.m_Player as PlayerInfo).m_PlayerStateSettingTrap = false;
			}
		}else
		{
			if (m_RoleAttribute.m_Player != null && m_RoleAttribute.m_Player is PlayerInfo)
			{
				(m_RoleAttribute.m_Player as PlayerInfo).m_PlayerStateSettingTrap = true;
			}
		}
        PlayerInfo player = m_RoleAttribute.m_Player as PlayerInfo;
		if (player != null)
		{
			// QTime is reset to 1 on every call, whichever way en goes.
			player.QTime = 1;
		}
		// Outside PVP, turning shortcuts on releases fire and disables this component, and turning
		// them off re-enables it. In PVP, enabled is left unchanged.
		if (Netbase.Singleton.m_IsPvPMode != GameValueDefine.PVP_PVE.PVP)
		{
			if (en)
			{
				OnKeyFireLeftUp();
			}
			enabled = !en;
		}


	}
	
	public void OnKeyShortCutDown(int key)
	{
		if (!enabled)
		{
			return;
		}
		// The check is on the local player's role attribute, not on this role.
		if(SpawnPlayerInGroup.Instance.GetLocalPlayerInfo() != null && SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute  && SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute.IsMine())
		{
			if (SpawnPlayerInGroup.Instance.GetGameMode() == GameValueDefine.PVP_MODE.ANGER)
			{
				// Example: key 0 uses slot 1; an empty slot does nothing.
				if ( m_ActivateSkillList.ContainsKey(key + 1) )
				{					
					// Ids reach m_ActivateSkillList only through RPC_AddSkill, which stores only
					// ids found in the map, so this indexer finds them.
					RS_SkillBase skill = m_RoleSkillList[m_ActivateSkillList[key + 1]]; 
					if (null != skill)
					{
						// Sends slot key + 1 through FireDown(skill, index), which goes straight
						// to the server with no UseSkill_C switch.
						FireDown(skill, key + 1);							
					}						
				}
			}else
			{
				// Out-of-range keys, negative included, do nothing. Otherwise key is a position in
				// m_RoleSkills, so key 0 chooses the first listed skill.
				if ( key >= 0 && key < m_RoleSkills.Count )
				{
					UseSkill_C(m_RoleSkills[key]);
				}
			}
		}
	}
	public void OnKeyShortCutUp(int key)
	{
		if (!enabled)
		{
			return;
		}
	}
	
	public int OnKeyFireLeftDown()
	{
		if (!enabled)
		{
			// While disabled the caller gets 10; otherwise it gets a SkillReturn value as int.
			return 10;
		}
		m_FireDown = true;
        SkillReturn ret = SkillReturn.SR_Err;
		// The coroutine repeats fire while the button is held; the flag keeps it to one instance.
		if ( !m_AutoFiring )
		{
			StartCoroutine(CheckAutoFire());
		}
		// Only a default skill fires on a direct press; any other active skill returns SR_Err
		// here.
		if (m_EnableSkillComponent.m_DefaultSkill)
		{
			ret = m_EnableSkillComponent.FireDown();
		}
		return (int)ret;
	}

	public void SetFireDown(bool fireDown)
	{
		m_FireDown = fireDown;
	}
	IEnumerator CheckAutoFire()
	{
		m_AutoFiring = true;
		// The loop stops on release, when no skill is active, or when the active skill reports no
		// cooldown.
		while (m_FireDown && m_EnableSkillComponent && m_EnableSkillComponent.GetCDTime() > 0 )
		{
			yield return new WaitForSeconds(0.1f);
			// Auto-repeat applies only while the base skill is active. Otherwise the loop just
			// polls every 0.1 s.
			if (m_EnableSkillComponent == m_CurSkillComponent)
			{
				// wait for cd
				yield return new WaitForSeconds(m_EnableSkillComponent.GetCDTime()+0.1f);
				if (!m_FireDown)
				{
					continue;
				}
				// Skills with m_UpDestroyPiece are not auto-refired; OnRoleUseSkillEnd presses
				// them again instead.
				if (!m_EnableSkillComponent.m_UpDestroyPiece)
				{
					while (m_FireDown && m_EnableSkillComponent == m_CurSkillComponent && m_EnableSkillComponent.CheckCanUseSkill() != SkillReturn.SR_OK)
					{
						// wait for check
						yield return new WaitForSeconds(0.1f);
					}
					if (m_FireDown && m_EnableSkillComponent == m_CurSkillComponent)
					{
						FireDown(m_EnableSkillComponent);
					}
				}
			}
		}
		m_AutoFiring = false;
	}
	public void OnKeyFireLeftUp()
	{
		// A repeated up with no matching down is ignored.
		if (!m_FireDown)
		{
			return;
		}
        // Cleared before the enabled check, so auto-fire also stops while this component is
        // disabled.
        m_FireDown = false;
		if (!enabled)
		{
			return;
		}
		m_EnableSkillComponent.FireUp();
	}

    /// <summary>
    /// 望远镜自动关闭机制
    /// </summary>
    void DelayCloseCam()
    {
        // Passes false to OnKeyFireRightDown to force the telescope state closed.
        OnKeyFireRightDown(false);
    }

	/// <summary>
	/// 右键按下
	/// </summary>
	/// <param name="isOpen">是否强制开启或者关闭望远镜</param>
	public void OnKeyFireRightDown(bool isOpen)
	{
	}

	void SetFOVDamping()
	{
        // Applies the saved TempFOVDamping to the CameraCon on the main camera.
        Camera.mainCamera.GetComponent<CameraCon>().fieldOfViewDamping = TempFOVDamping;
	}

	/// <summary>
	/// 右键弹飞
	/// </summary>
	public void OnKeyFireRightUp()
    {
        if (!enabled)
		{
			return;
		}
		// Ends the active skill. If it is not the base skill, control returns to the base skill.
		OnRoleUseSkillEnd(m_EnableSkillComponent);
	}
	/// <summary>
	/// 鼠标中键按下
	/// </summary>
	public void OnKeyFireMidDown()
	{
		if (!enabled)
		{
			return;
		}
	}
	/// <summary>
	/// 鼠标中键弹飞
	/// </summary>
	public void OnKeyFireMidUp()
	{
		if (!enabled)
		{
			return;
		}
	}
		/// <summary>
		/// 切换武器按钮按下
		/// </summary>
	public void OnKeyChangeWeaponDown()
	{
		if (!enabled)
		{
			return;
		}
	}
	/// <summary>
	/// 切换武器弹飞
	/// </summary>
	public void OnKeyChangeWeaponUp()
	{
		if (!enabled)
		{
			return;
		}
	}
	/// <summary>
	/// 切换职业按钮按下
	/// </summary>
	public void OnKeyChangeVocationDown()
	{
		if (!enabled)
		{
			return;
		}
	}
	/// <summary>
	/// 切换职业弹起
	/// </summary>
	public void OnKeyChangeVocationUp()
	{
		if (!enabled)
		{
			return;
		}
	}

    public void SetTrapCDTime()
    {
    }
	
	/// <summary>
	/// 瞬发技能
	/// </summary>
	/// <param name="skill"></param>
	public void FireDown(RS_SkillBase skill, RoleAttributeBase target)
	{
		// Targeting runs before the check result is used, so the look-at target and
		// m_TargetAttribute change even when the skill cannot be used.
		if (skill == null)
		{
			return;
		}
		
		SkillReturn ret = skill.CheckCanUseSkill();
		if (target != null && target.m_Player != null)
		{
			// The target is resolved again through RoleInfo by object id. It aims at m_HitPosition
			// when the target has a look-at system, and at its root transform otherwise.
			RoleInfo roleInfo = RoleInfo.GetRoleInfo(target.m_Player.objid);
			if (roleInfo != null)
			{
				RoleAttributeBase rab = roleInfo.m_RoleAttribute;
				Transform lookTrans = rab.transform;
				if (rab.m_LookAtXSystem != null)
				{
					lookTrans = rab.m_LookAtXSystem.m_HitPosition.transform;
				}
				if (m_RoleAttribute != null && m_RoleAttribute.m_LookAtXSystem != null)
				{
					m_RoleAttribute.m_LookAtXSystem.SetTarget(lookTrans);
				}
			}
			m_TargetAttribute = target;
		}
		if (ret == SkillReturn.SR_OK)
		{
			Transform trans;
			switch (skill.m_RealsePoint)
			{
				case RealsePoint.ShootingPoint:
					{
						if (skill.m_realsePointTransform == null)
						{
							// The bone lookup result is cached in m_realsePointTransform, so later
							// calls skip it.
							if (!string.IsNullOrEmpty(skill.m_RealessPosBoneName))
							{
								CharacterEquipments player = skill.GetComponent<CharacterEquipments>();
								if (player)
								{
									skill.m_realsePointTransform = player.GetTransformByBoneName(skill.m_RealessPosBoneName);
								}
							}
						}
						if (skill.m_realsePointTransform)
						{
							trans = skill.m_realsePointTransform;
						}
						else if(skill.GetComponent<GameObjectQuote>().LookAt)
						{
							Debug.LogWarning("Do not set the m_realsePointTransform with skill [" + skill + "],try to set the GetLookAtX component m_ShootPosition position.");
							trans = skill.GetComponent<GameObjectQuote>().LookAt.GetComponent<GetLookAtX>().m_ShootPosition.transform;
						}
						else
						{
							Debug.LogWarning("Do not have the GetLookAtX component m_ShootPosition position with skill [" + skill + "],set the role position.");
							trans = skill.transform;
						}
					} break;
				case RealsePoint.LocalZero:
					{
						trans = this.transform;
					} break;
				default:
					{
						trans = this.transform;
					} break;
			}
            // Stand-alone play fires at once. Networked play marks the skill started and waits for
            // the server to answer by RPC.
            if (ConfigSingle.stand_alone)
            {
                skill.OnFireDown(trans.position, trans.rotation);
            }
            else
            {
                skill.StartSkillMark = true;
                this.RPC("RPC_OnFireDownTarget", RPCMode.Server, (int)skill.RSID, trans.position, trans.rotation);
            }
		}
		else
		{
            // On failure the skill ends, and if it was active the controller returns to the base
            // skill.
            OnRoleUseSkillEnd(skill);
		}
	}
	public void FireDown(RS_SkillBase skill)
	{
		if (skill == null)
		{
			return;
		}
		// Leaves the checks and timing to the skill's own FireDown.
		skill.FireDown();
	}

    public void IncantSkill(RS_SkillBase skill)
    {
        // Anger mode sends the shortcut slot (0 for default skills); other modes send the RSID.
        if (SpawnPlayerInGroup.Instance.GetGameMode() == GameValueDefine.PVP_MODE.ANGER)
        {
            this.RPC("RPC_IncantSkill", RPCMode.Server, skill.m_DefaultSkill ? 0 : skill.m_ShortCutNum);
        }
        else
        {   
            this.RPC("RPC_IncantSkill", RPCMode.Server, (int)skill.RSID);
        }
    }

    [RPC]
    void RPC_IncantSkill(int skillID,float nTime)
    {
        RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
        if (skill != null)
        {
            // The received time is not used; the skill's own m_IncantTime is, with -1 as the
            // second argument.
            skill.OnStartIncant(skill.m_IncantTime, -1);
        }
        else
        {
            Debug.LogWarning("There is no skill " + skillID);
        }
    }

    [RPC]
    void RPC_IncantSkillOk(int skillID)
    {
        RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
        if (skill != null)
        {
            // Incant completion comes before discharge, so the skill leaves incanting before
            // DischargeSkill runs.
            skill.OnIncantOk();
            skill.DischargeSkill();
        }
        else
        {
            Debug.LogWarning("There is no skill " + skillID);
        }
    }

	public void OnDischargeSkill(RS_SkillBase skill)
	{
        // The current target is stored before the request goes out.
        m_TargetAttribute = GetCurTarget();
        if (SpawnPlayerInGroup.Instance.GetGameMode() == GameValueDefine.PVP_MODE.ANGER)
        {
            this.RPC("RPC_DischargeSkill", RPCMode.Server, skill.m_DefaultSkill ? 0 : skill.m_ShortCutNum);
        }
        else
        {    
            this.RPC("RPC_DischargeSkill", RPCMode.Server, (int)skill.RSID);
        }
	}

    public RoleAttributeBase GetCurTarget()
    {
        // Without a look-at system there is no target, and callers get null.
        if (m_RoleAttribute.m_LookAtXSystem == null)
        {
            return null;
        }
        return m_RoleAttribute.m_LookAtXSystem.GetCurTarget();
    }
	public void DischargeSkill(RS_SkillBase skill)
	{
		DischargeSkill(skill, GetCurTarget());
	}

    public void DischargeSkill2(RS_SkillBase skill, RoleAttributeBase target, Vector3 point,int pieceId)
    {
        // targetId stays -1 unless the target's RoleInfo is still found.
        int targetId = -1;
        if (target != null && target.m_Player != null && RoleInfo.GetRoleInfo(target.m_Player.objid) != null)
        {
            RoleAttributeBase rab = RoleInfo.GetRoleInfo(target.m_Player.objid).m_RoleAttribute;
            Transform lookTrans = rab.transform;
            if (rab.m_LookAtXSystem != null)
            {
                lookTrans = rab.m_LookAtXSystem.m_HitPosition.transform;
            }
            if (m_RoleAttribute != null && m_RoleAttribute.m_LookAtXSystem != null)
            {
                m_RoleAttribute.m_LookAtXSystem.SetTarget(lookTrans);
            }
            targetId = target.m_Player.objid;
        }
        Transform trans;
        switch (skill.m_RealsePoint)
        {
            case RealsePoint.ShootingPoint:
                {                  
                    if (skill.m_realsePointTransform)
                    {
                        trans = skill.m_realsePointTransform;
                    }
                    else if (skill.GetComponent<GameObjectQuote>().LookAt)
                    {
                        trans = skill.GetComponent<GameObjectQuote>().LookAt.GetComponent<GetLookAtX>().m_ShootPosition.transform;
                    }
                    else
                    {
                        trans = skill.transform;
                    }
                } break;
            case RealsePoint.LocalZero:
                {
                    trans = this.transform;
                } break;
            default:
                {
                    trans = this.transform;
                } break;
        }
        // Piece id 0 means no explicit point, so the release position is used instead.
        if (pieceId == 0)
        {
            point = trans.position;
        }
        if (SpawnPlayerInGroup.Instance.GetGameMode() == GameValueDefine.PVP_MODE.ANGER)
        {
            // In anger mode the request carries the release position and rotation; point and
            // targetId are not sent.
            this.RPC("RPC_CreatePiece", RPCMode.Server, skill.m_DefaultSkill ? 0 : skill.m_ShortCutNum, trans.position, trans.rotation);
        }
        else
        {    
            // Outside anger mode the target object id is sent. It is -1 when there is no target
            // player, or it has left.
            this.RPC("RPC_CreateTargetPiece", RPCMode.Server, (int)skill.RSID, point, targetId);
        } 
    }
    [RPC]
    void RPC_CreateTargetPiece(int skillId, Vector3 pos, int objId,int pieceID)
    {
        RS_SkillBase skill = GetSkillComponent((RoleSkills)skillId);
        if (skill != null)
        {
            // The rotation is taken from this role's transform, since the request carries none.
            // The stored target is cleared once the piece exists.
            skill.OnCreateFirePiece(pos, this.transform.rotation,pieceID ,objId);
			m_TargetAttribute = null;
            skill.StartSkillMark = true;
        }
        else
        {
            Debug.LogWarning("There is no skillid" + skillId);
        }
    }
	public void DischargeSkill(RS_SkillBase skill, RoleAttributeBase target)
	{
        // In stand-alone play discharge does nothing.
        if (ConfigSingle.stand_alone)
        {
            return;
        }
		// A target whose RoleInfo is gone (the player left) is not looked at, as in DischargeSkill2.
		if (target != null && target.m_Player != null && RoleInfo.GetRoleInfo(target.m_Player.objid) != null)
		{
			RoleAttributeBase rab = RoleInfo.GetRoleInfo(target.m_Player.objid).m_RoleAttribute;
			Transform lookTrans = rab.transform;
			if (rab.m_LookAtXSystem != null)
			{
				lookTrans = rab.m_LookAtXSystem.m_HitPosition.transform;
            }
            if (m_RoleAttribute != null && m_RoleAttribute.m_LookAtXSystem != null)
            {
                m_RoleAttribute.m_LookAtXSystem.SetTarget(lookTrans);
            }
		}
        Transform trans;
        switch (skill.m_RealsePoint)
        {
            case RealsePoint.ShootingPoint:
                {
                    if (skill.m_realsePointTransform)
                    {
                        trans = skill.m_realsePointTransform;
                    }
                    else if (skill.GetComponent<GameObjectQuote>().LookAt)
                    {
                        trans = skill.GetComponent<GameObjectQuote>().LookAt.GetComponent<GetLookAtX>().m_ShootPosition.transform;
                    }
                    else
                    {
                        trans = skill.transform;
                    }
                } break;
            case RealsePoint.LocalZero:
                {
                    trans = this.transform;
                } break;
            default:
                {
                    trans = this.transform;
                } break;
        }
        // Anger mode sends the slot. Other modes go through CreatePiece with the RSID, and both
        // lead to RPC_CreatePiece.
        if (SpawnPlayerInGroup.Instance.GetGameMode() == GameValueDefine.PVP_MODE.ANGER)
        {
            this.RPC("RPC_CreatePiece", RPCMode.Server, skill.m_DefaultSkill?0:skill.m_ShortCutNum, trans.position, trans.rotation);
        }
        else
        {
            CreatePiece((int)skill.RSID, trans.position, trans.rotation);
        } 
	}
	public void CreatePiece(int skillId, Vector3 pos, Quaternion qua)
	{
        // Sends id, position and rotation to the server.
        this.RPC("RPC_CreatePiece", RPCMode.Server, skillId, pos, qua);
	}

	public void FireDown(RS_SkillBase skill,int index)
	{
		if (skill == null)
		{
			return;
		}
		
		// Unlike FireDown(skill, target), a failed check neither ends the skill nor reports
		// anything, and there is no bone lookup for the release point.
		SkillReturn ret = skill.CheckCanUseSkill();
		if (ret == SkillReturn.SR_OK)
		{
			Transform trans;
			switch (skill.m_RealsePoint)
			{
				case RealsePoint.ShootingPoint:
					{
						if (skill.m_realsePointTransform)
						{
							trans = skill.m_realsePointTransform;
						}
						else if(skill.GetComponent<GameObjectQuote>().LookAt)
						{
							trans = skill.GetComponent<GameObjectQuote>().LookAt.GetComponent<GetLookAtX>().m_ShootPosition.transform;
						}
						else
						{
							trans = skill.transform;
						}				
					} break;
				case RealsePoint.LocalZero:
					{
						trans = this.transform;
					} break;
				default:
					{
						trans = this.transform;
					} break;
			}
			// The fire request goes out only in networked play; stand-alone calls to this overload
			// have no effect.
			if (!ConfigSingle.stand_alone)
			{
				this.RPC("RPC_OnFireDown", RPCMode.Server, skill.m_DefaultSkill?0:index, trans.position, trans.rotation);				
			}
		}
	}
	[RPC]
	void RPC_DischargeReady(int skillID)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if(skill != null)
		{
			// Discharge starts with the skill's own m_DischargeTime.
			skill.OnDischargeStart(skill.m_DischargeTime);
		}
	}

	[RPC]
	void RPC_DischargeSkill(int skillID)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
        if (skill != null)
        {
            if (skill.m_FollowPieceSkill)
            {
                // Follow-piece skills with followers decide through CheckDischargeSkill. Without
                // followers they use DischargeSkill2 with piece id 0, so the zero point becomes
                // the release position.
                if (skill.m_FollowRole.Count>0)
                {
                    skill.CheckDischargeSkill();
                }
                else
                {
                    DischargeSkill2(skill, GetCurTarget(), new Vector3(0, 0, 0), 0);
                }
            }
            else
            {
                DischargeSkill(skill, GetCurTarget());
            }
        }
	}
	[RPC]
	void RPC_CreatePiece(int skillId, Vector3 pos, Quaternion rot, int pieceID)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillId);
		if (skill != null)
		{
			// Pieces made here carry no target (-1), and the stored target is cleared.
			skill.OnCreateFirePiece(pos, rot, pieceID, -1);
			m_TargetAttribute = null;
            skill.StartSkillMark = true;
		}
		else
		{
			Debug.LogWarning("There is no skillid" + skillId);
		}
	}

	[RPC]
	void RPC_DischargeOk(int skillID)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			// Called for the skill whose id the server returns.
			skill.OnDischargeOk();
		}
	}

	[RPC]
	void RPC_OnFireDownErr(int skillID, int ret)
	{
		print("RPC_OnFireDownErr+++++++++++++++++++" + (SkillReturn)ret +"\t" + skillID) ;
        RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		// Only the owner's non-default skills react. The skill ends first, so control goes back to
		// the base skill before the error shows.
		if (skill != null && skill.m_RoleAttribute.IsMine() && ! skill.m_DefaultSkill)
		{
            OnRoleUseSkillEnd(skill);
			skill.OnFireDownErr((SkillReturn)ret);
		}
	}
	[RPC]
	void RPC_OnUseSkillStart(int skillID)
	{
		
		Debug.Log("Come RPC_OnUseSkillStart + " + skillID);
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			// Missing ids are logged instead of ignored, unlike most handlers here.
			skill.OnUseSkillStart();
		}
		else
		{
			Debug.LogWarning("There is no skill the skillId is " + skillID);
		}
	}

	[RPC]
	void RPC_OnAllCreateFirePiece(int skillID, Vector3 pos, Quaternion rot, int pieceID, int targetRoleID)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			// Unlike RPC_CreatePiece, the target role id comes from the server and the stored
			// target is kept.
			skill.OnCreateFirePiece(pos, rot, pieceID, targetRoleID);
		}
	}

    public void CreateSubFirePiece(int skillID, Vector3 pos, Quaternion rot, int pieceID, int targetRoleID)
    {
        RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
        if (skill != null)
        {
            // Runs locally on this client, not by RPC.
            skill.OnCreateSubFirePiece(pos, rot, pieceID, targetRoleID);
        }
    }

	[RPC]
	void RPC_OnUseSkillEnd(int skillID)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			skill.OnUseSkillEnd();
		}
	}

	public void FireUp(RS_SkillBase skill)
	{
		if (null == skill)
		{
			Debug.Log("There is no skill realesepoint!");
			return;
		}
		Transform trans;
		// Finds the release transform in the same order as FireDown(skill, target), including the
		// bone cache, then reports discharge done by RSID in every mode.
		switch (skill.m_RealsePoint)
		{
			case RealsePoint.ShootingPoint:
				{
					if (skill.m_realsePointTransform == null)
					{
						if (!string.IsNullOrEmpty(skill.m_RealessPosBoneName))
						{
							CharacterEquipments player = skill.GetComponent<CharacterEquipments>();
							if (player)
							{
								skill.m_realsePointTransform = player.GetTransformByBoneName(skill.m_RealessPosBoneName);
							}
						}
					}
					if (skill.m_realsePointTransform)
					{
						trans = skill.m_realsePointTransform;
					}
					else if(skill.GetComponent<GameObjectQuote>().LookAt)
					{
						Debug.LogWarning("Do not set the m_realsePointTransform with skill [" + skill + "],try to set the GetLookAtX component m_ShootPosition position.");
						trans = skill.GetComponent<GameObjectQuote>().LookAt.GetComponent<GetLookAtX>().m_ShootPosition.transform;
					}
					else
					{
						Debug.LogWarning("Do not have the GetLookAtX component m_ShootPosition position with skill [" + skill + "],set the role position.");
						trans = skill.transform;
					}
				} break;
			case RealsePoint.LocalZero:
				{
					trans = this.transform;
				} break;
			default:
				{
					trans = this.transform;
				} break;
		}
		this.RPC("RPC_DischargeOk", RPCMode.Server, (int)skill.RSID);
	}
	[RPC]
	void RPC_OnFireUp(int skillID, Vector3 pos, Quaternion rot)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			// Passes the server's position and rotation through to the skill.
			skill.OnFireUp(pos, rot);
		}
	}
	
	[RPC]
	void RPC_OnIncantBreakOut(int skillID, float nTime)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			// Handlers from here on ignore unknown ids without logging.
			skill.OnIncantBreakOut(nTime);
		}
	}
	
	[RPC]
	void RPC_OnAddIncantTime(int skillID, float nTime)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			skill.OnAddIncantTime(nTime);
		}
	}
	
	[RPC]
	void RPC_OnChangeDischargeTime(int skillID, float nTime)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			skill.OnChangeDischargeTime(nTime);
		}
	}
	
	[RPC]
	void RPC_OnDischargeBreakOut(int skillID, float nTime)
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillID);
		if (skill != null)
		{
			skill.OnDischargeBreakOut(nTime);
		}
	}
	
	[RPC]
	void RPC_OnSkillBreak( int skillId )
	{
		RS_SkillBase skill = GetSkillComponent((RoleSkills)skillId);
		if ( skill != null )
		{			
			skill.OnBreakOut();
		}		
	}
	
	public void AccountSkillHit(RS_SkillBase skill, RoleAttributeBase target, float pp, float ppo, float rp, float skillParam, int pieceId)
	{
        // Stand-alone play, single mode and a lost connection all account the hit locally with
        // every value. Only a connected networked game sends it to the server.
        if (ConfigSingle.stand_alone)
        {
			skill.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId);
        }
        else if (!Netbase.Singleton.m_IsSingleMode)
        {
            if (Netbase.IsConnected())
            {
                // The server call carries only id, target object id, rp and piece id, so the
                // target must have m_Player.
                this.RPC("RPC_AccontSkillHit", RPCMode.Server, (int)skill.RSID, target.m_Player.objid, rp, pieceId);
            }
            else
            {
				skill.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId);
            }
        }
        else
        {
			skill.OnAccontSkillHit(target, pp, ppo, rp, skillParam, pieceId);
        }
	}

    public int GetSkillConMP(int index)
    {
        // Finds the component by type name built from the enum name, not through the map. An index
        // outside m_RoleSkills throws here, outside the try.
        RS_SkillBase skill = base.GetComponent(System.Enum.GetName(typeof(RoleSkills), m_RoleSkills[index])) as RS_SkillBase;
        try
        {
            // Truncates toward zero, so 12.7 MP gives 12. A missing component gives a null
            // reference, which the catch turns into 0.
            return (int)skill.m_ExpendMP;
        }
        catch
        {
            Debug.LogWarning("There is on roleSkillBase !" + m_RoleSkills[index]);
            return 0;
        }
    }
    /// <summary>
    /// 添加技能
    /// </summary>
    /// <param name="index"></param>
    /// <param name="skillId"></param>
	[RPC]
	void RPC_AddSkill(int index, int skillId)
	{
		// Slots are stored only for skills that have a component. An occupied slot is overwritten,
		// so each slot holds at most one skill.
		RS_SkillBase rs_skill = GetSkillComponent((RoleSkills)skillId);
		if ( null != rs_skill )
		{
			if (!m_ActivateSkillList.ContainsKey(index))
			{
				m_ActivateSkillList.Add(index, (RoleSkills)skillId);
			}
			else
			{
				m_ActivateSkillList[index] = (RoleSkills)skillId;
			}
            if (null!=warGUIcentre.Instance)
            {
                warGUIcentre.Instance.AngerSkillList(index, skillId);
            }
		}
		else
		{
			Debug.LogWarning("There is no skill  the id is " + skillId + "\t" +index);
		}
	}
    /// <summary>
    /// 删除技能
    /// </summary>
    /// <param name="index"></param>
	[RPC]
	void RPC_DelSkill(int index)
	{
		// An unknown slot index falls back to RS_Null, which normally has no component, so only a
		// warning is logged. Otherwise the GUI is notified and the slot is emptied.
		RoleSkills skillID = RoleSkills.RS_Null;
		// A known slot is emptied only after the GUI has been told which skill it held.
		if (m_ActivateSkillList.ContainsKey(index))
		{
			skillID = m_ActivateSkillList[index];
		}
		RS_SkillBase rs_skill = GetSkillComponent(skillID);
		if ( null != rs_skill )
		{
            if (null!=warGUIcentre.Instance)
            {
                warGUIcentre.Instance.AngerDelSkillList(index, (int) skillID);
            }
			m_ActivateSkillList.Remove(index);
		}
		else
		{
			Debug.LogWarning("There is no skill  the id is " + skillID + "\t" + index);
		}
	}
    /// <summary>
    /// 检查技能是否符合mp
    /// </summary>
    public void CheckSkillForMP()
    {
        // Only the owner's client checks skills. Each mapped component runs its own CheckSkill.
        if(m_RoleAttribute.IsMine())
        {
            foreach (RS_SkillBase skill in m_RoleSkillList.Values)
            {
                skill.CheckSkill();
            }
        }
    }

	/// <summary>
	/// 陷阱碰撞
	/// </summary>
	/// <param name="skillid"></param>
	/// <param name="pieceId"></param>
	/// <param name="objId"></param>
	[RPC]
	void RPC_PieceHit(int skillid, int pieceId, int objId)
	{
		RS_SkillBase trapSkill = GetSkillComponent((RoleSkills)skillid);
		// The trap hit effect runs only when the id maps to a component.
		if (trapSkill)
		{
			trapSkill.PieceHitEffect(pieceId, objId);			
		}
	}

    public void SendFollowSkillEnd(int skillId)
    {
        Debug.Log(" send+RPC_DischargeOk++++++++++++++++++++++++" + skillId);
        // Sends the same discharge-done message as FireUp, but with an id chosen by the caller.
        this.RPC("RPC_DischargeOk", RPCMode.Server, skillId);
    }
}
