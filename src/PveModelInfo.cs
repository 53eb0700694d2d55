/*
 * Controls one difficulty panel of the PVE difficulty screen, identified by its model. On
 * SELECT_MAP it stores the map id, the mode type and the highest open difficulty. For PVE_FB it
 * fills the drop reward grid and the required prop; for other modes it shows the description,
 * stars and the open or closed button set for its difficulty. Start clicks send INIT.COLLIDER with
 * false before asking for a room, which turns off start-button colliders. Enabling, start errors
 * and quick join errors send true to turn them back on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OBVOBEX;
/// <summary>
/// PVE难度选择页面
/// </summary>
public class PveModelInfo : AbsNode
{
    public UISprite[] mapStar;
    public UISprite mapComplete;
    public GameObject tower;
    public GameObject fb;
    public GameObject[] towerOpen;
    public GameObject[] towerClose;
    public GameObject[] fbOpen;
    public GameObject[] fbClose;
    public UILabel mapDesc;
    public UILabel needProp;
    public GameValueDefine.PVE_DIFFICULTY_MODE model;
    /// <summary>
    /// Set only on the PVE_FB path, from openHard, and used as the difficulty when creating an FB
    /// room.
    /// </summary>
    private int hardIdx;

    public UIGrid grid;
    public GameObject awardPrefab;
    private int mapId;
    private GameValueDefine.PVP_PVE type;
    public enum INIT
    {
        OK,
        COLLIDER,
    }

    public override void OnAwake()
    {
        // towerOpen[0] is the tower start button; fbOpen[0] and fbOpen[1] both start an FB room.
        if (null != towerOpen && towerOpen.Length > 0 && towerOpen[0])
        {
            UIEventListener.Get(towerOpen[0]).onClick = OnTowerStartClick;
        }
        if (null != fbOpen && fbOpen.Length > 0 && fbOpen[0])
        {
            UIEventListener.Get(fbOpen[0]).onClick = OnFbClick;
        }
        if (null != fbOpen && fbOpen.Length > 1 && fbOpen[1])
        {
            UIEventListener.Get(fbOpen[1]).onClick = OnFbClick;
        }
    }

    public override void OnEnableIt()
    {
        WindowHelper.SendNotifyEvent(INIT.COLLIDER, null, true);
    }

    public override void OnDisableIt()
    {

    }

    /// <summary>
    /// The mark is this panel's difficulty.
    /// </summary>
    public override Enum GetTargetMark()
    {
        return model;
    }

    #region 事件
    public void OnTowerStartClick(GameObject obj)
    {
        // Acts only for plain PVE. It logs the battle start with the map name, saves the selection
        // with this panel's difficulty, then requests a room for that map and difficulty.
        if (type == GameValueDefine.PVP_PVE.PVE)
        {
            string gameMode = GameTip.GetTip("PVE");
            MapInfo map = MapInfoHelper.GetMapInfo(type, mapId);
            string mapName = map.name;
            Debug.Log("++++++++++++++" + type.ToString() + gameMode + "\t" + mapName);
            LogData.LogBattleBegin(type.ToString(), gameMode, string.Empty, mapName, string.Empty);

            WindowHelper.SendNotifyEvent(INIT.COLLIDER, null, false);
            var info = UserDataHelper.GetPrivateUserData();
            info.SetSelectMap(type, mapId, (int)model);
            JALMENO.RPC.RoomAction.SendCreateRoom(mapId, (int)model,-1,-1,false,1,(int)type);
        }
    }

    public void OnFbClick(GameObject obj)
    {
        if (type == GameValueDefine.PVP_PVE.PVE_FB)
        {
            WindowHelper.SendNotifyEvent(INIT.COLLIDER, null, false);
            var info = UserDataHelper.GetPrivateUserData();
            // FB saves hardIdx, the open difficulty from SELECT_MAP, rather than this panel's
            // model.
            info.SetSelectMap(type, mapId, hardIdx);
            PveFBRoomInfoset.CreateRoom(hardIdx);
        }
    }
    #endregion 事件

    #region 显示相关
    public void SetActiveStatus(GameObject[] obj, bool status)
    {
        foreach (var item in obj)
        {
            item.SetActive(status);
        }
    }

    [DelegateReg(DelegateRegAttribute.InitType.AWAKE, GameEnum.ACTIVE.BACK_RETURN)]
    void DestroyListener()
    {
        // Passing false skips the collider re-enable in QuickJoinError.
        QuickJoinError(false);
    }

    [DelegateReg(DelegateRegAttribute.InitType.ON_ENABLE, LobbyEnum.LOBBY_ROOM.START_ERROR)]
    void StartGameError(bool cancelMask)
    {
        WindowHelper.SendNotifyEvent(INIT.COLLIDER, null, true);
    }

    [DelegateReg(DelegateRegAttribute.InitType.ON_ENABLE, LobbyEnum.LOBBY_ROOM.QUICK_JOIN_ERROR)]
    void QuickJoinError(bool notDestroy = true)
    {
        if(notDestroy)WindowHelper.SendNotifyEvent(INIT.COLLIDER, null, true);
    }

    [DelegateReg(DelegateRegAttribute.InitType.ON_ENABLE, INIT.COLLIDER)]
    void SetColliderStatus(bool status)
    {
        // PVE toggles only towerOpen[0]; any other type toggles the first two fbOpen buttons.
        if (type == GameValueDefine.PVP_PVE.PVE)
        {
            if (null != towerOpen && towerOpen.Length > 0)
            {
                towerOpen[0].collider.enabled = status;
            }
        }
        else
        {
            if (null != fbOpen)
            {
                if (fbOpen.Length > 0)
                {
                    fbOpen[0].collider.enabled = status;
                }
                if (fbOpen.Length > 1)
                {
                    fbOpen[1].collider.enabled = status;
                }
            }
        }
    }



    [DelegateReg(DelegateRegAttribute.InitType.ON_ENABLE, LobbyEnum.LOBBY_MAP.SELECT_MAP)]
    void SetSelectMap(int mapId, float starLvl, int openHard, GameValueDefine.PVP_PVE pvppve)
    {
        // Inactive panels ignore the event, so only panels on screen take the map id.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        this.mapId = mapId;
        this.type = pvppve;
        if (pvppve == GameValueDefine.PVP_PVE.PVE_FB)//副本界面处理
        {
            hardIdx = openHard;

            // The grid is cleared, then one AwardInfo clone per DropItem for openHard is added,
            // each filled by SetData.
            ContentListHelper.ClearAll(grid, true);
            List<DropItem> list = Drop.GetAllCanDropItemList(openHard);
            ContentListHelper.CloneEnumerator<AwardInfo, List<DropItem>, int>(SetData, list, this, awardPrefab.gameObject, grid, list.Count, false);

            // The map's prop field is parsed as an integer item id; the label shows "name X 1", or
            // stays empty when no item is found.
            PropItem item = PropItemHelper.GetGamePropItem(int.Parse(MapInfoHelper.GetMapInfo(pvppve, mapId).prop));
            needProp.text = (null != item) ? item.propName + " X 1" : string.Empty;
            return;
        }

        //路桥界面处理
        GlobalData.ms_mapId = mapId;
        // desc is indexed by this panel's difficulty.
        mapDesc.text = MapInfoHelper.GetMapInfo(pvppve, mapId).desc[(int)model];
        if (fb)
        {
            fb.SetActive(pvppve == GameValueDefine.PVP_PVE.PVE_FB);
        }
        if (tower)
        {
            tower.SetActive(pvppve == GameValueDefine.PVP_PVE.PVE);
        }
        for (int i = 0; i < mapStar.Length; i++)
        {
            mapStar[i].gameObject.SetActive(false);
        }

        // A negative starLvl means no clear record, so the complete mark stays hidden. starLvl 2
        // lights mapStar[0] and [1].
        if (starLvl >= 0)
        {
            mapComplete.gameObject.SetActive(true);

            for (int i = 0; i < starLvl; i++)
            {
                mapStar[i].gameObject.SetActive(true);
            }
        }
        else
        {
            mapComplete.gameObject.SetActive(false);
        }
        // The comparison uses the enum's underlying values. With openHard 1, panels whose model
        // value is 0 or 1 show open buttons, and the rest show closed ones.
        bool status = (model <= (GameValueDefine.PVE_DIFFICULTY_MODE)openHard);
        // Which button set is shown depends on fb being active, which was set from pvppve just
        // above; a panel without fb shows the tower set.
        SetActiveStatus((fb && fb.activeSelf) ? fbOpen : towerOpen, status);
        SetActiveStatus((fb && fb.activeSelf) ? fbClose : towerClose, !status);

        OneKeyTrapData.SetOneKeyTrapData(mapId);
    }

    public void SetData(AwardInfo clones, List<DropItem> packets, int idx)
    {
        // Only the first item id of each drop is shown, with quantity 1.
        clones.SetAwardInfo(packets[idx].itemId[0], 1, EffectEnum.ParticleSystemType.Award_Prop);
    }

    #endregion
}
