/*
 * Drives one map tile on the PVE map selection screen. When enabled it finds the map for its model
 * and index and reads the user's unlock record for that map. An unlocked tile shows its stars and
 * difficulty badge and gets its click collider enabled; a locked tile shows the lock and the
 * required level. For PVE_FB a tile stands for a single difficulty, hardIdx; otherwise it sums up
 * all three difficulties. A click switches between the TD and FB panels and marks this tile as the
 * single selected one through a static cache. It then sends SELECT_MAP once per difficulty, the
 * event PveModelInfo panels register for.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// PVEMap选择页面，每一项单地图
/// </summary>
public class PveMapInfo : MonoBehaviour
{
    public UISprite[] mapStar;
    public UISprite[] mapHard;
    public UISprite lockMap;
    public UISprite selectMap;
    public GameValueDefine.PVP_PVE model;
    public int mapIdx;
    public int hardIdx;
    public Transform mapOpenLvl;
    public GameObject TDObject;             //防守玩法地图选择界面
    public GameObject FBObject;             //副本玩法地图选择界面

    private MapInfo map;
    private int openHard;
    /// <summary>
    /// Star counts per difficulty, read from the unlock record; -1 means that difficulty has no
    /// entry.
    /// </summary>
    private float starEasy = -1, starNormal = -1, starHard = -1;
    /// <summary>
    /// Shared by every tile, so only one tile shows its selection sprite at a time.
    /// </summary>
    private static PveMapInfo selectMapCache;

    void Awake()
    {
        selectMap.gameObject.SetActive(false);
        // openHard starts at the Inspector value and is raised to 1 or 2 in OnEnable when the
        // unlock record has those difficulties.
        openHard = hardIdx;
        // The click handler is attached to the tile's own GameObject, so it fires only while its
        // collider is enabled.
        UIEventListener.Get(this.gameObject).onClick = OnMapSelectClick;
    }

    void OnEnable()
    {
        // Stars are hidden first so a re-enable with fewer stars leaves none lit from before.
        foreach (var item in mapStar)
        {
            item.gameObject.SetActive(false);
        }
        if (model == GameValueDefine.PVP_PVE.PVE_FB)
        {
            // Difficulty 0 of a PVE_FB map counts as open even with no unlock record.
            if (hardIdx == 0)
            {
                if (null != mapHard && mapHard.Length > 0 && null != mapHard[0])
                {
                    mapHard[0].gameObject.SetActive(true);
                }
                lockMap.gameObject.SetActive(false);
                collider.enabled = true;
            }

            map = MapInfoHelper.GetMapInfo(model, mapIdx);
            if (null != map)
            {
                var info = UserDataHelper.GetPrivateUserData();
                var unlockInfo = info.GetUnLockMap(map.id);
                if (null != unlockInfo)
                {
                    // The pref key is the user id joined to a constant, and -1 means nothing is
                    // pending. It holds the difficulty index whose unlock effect has not yet
                    // played.
                    int idx = PlayerPrefs.GetInt(info.nn_uid + GameValueDefine.PlayerPrefsDefineUnLockPveMapHardIdx, -1);
                    if (idx == hardIdx)
                    {
                        // Clearing the pref before notifying makes the unlock effect play only
                        // once. The transform and its parent let PveOpenCheckPointEffece place the
                        // effect over this tile.
                        PlayerPrefs.SetInt(info.nn_uid + GameValueDefine.PlayerPrefsDefineUnLockPveMapHardIdx, -1);
                        WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.PVE_OPEN_MAP_EFFECT, null, transform, transform.parent);
                    }
                    // openGameMode keys are difficulty indices as strings, and its values are star
                    // counts.
                    if (unlockInfo.openGameMode.ContainsKey(hardIdx.ToString()))
                    {
                        if (null != mapStar)
                        {
                            float star = 0;
                            if (unlockInfo.openGameMode.ContainsKey(hardIdx.ToString()))
                            {
                                star = unlockInfo.openGameMode[hardIdx.ToString()];
                            }
                            if (star > 0)
                            {
                                // star is a float, so 2 lights mapStar[0] and [1], and 2.5 lights
                                // three.
                                for (int i = 0; i < star;i++ )
                                {
                                    mapStar[i].gameObject.SetActive(true);
                                }
                            }
                        }
                        if (null != mapHard && mapHard.Length > 0 && null != mapHard[0])
                        {
                            mapHard[0].gameObject.SetActive(true);
                        }
                        lockMap.gameObject.SetActive(false);
                        collider.enabled = true;
                    }
                }
            }
            else
            {
                Debug.LogError("No MapInfo for this PveMapInfo!model is " + model + ",mapidx is " + mapIdx);
            }
            return;
        }

        List<MapInfo> listMap = MapInfoHelper.GetMapInfoList(model);
        // A true result means mapIdx is a valid index into the list; otherwise the tile stays
        // locked.
        if (listMap.Count >= mapIdx + 1)
        {
            map = listMap[mapIdx];

            var info = UserDataHelper.GetPrivateUserData();
            var unlockInfo = info.GetUnLockMap(map.id);

            if (null != unlockInfo)
            {
                // Here the pending pref holds a map id, not a difficulty index.
                int idx = PlayerPrefs.GetInt(info.nn_uid + GameValueDefine.PlayerPrefsDefineUnLockPveMap, -1);
                if (idx == map.id)
                {
                    PlayerPrefs.SetInt(info.nn_uid + GameValueDefine.PlayerPrefsDefineUnLockPveMap, -1);
                    WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.PVE_OPEN_MAP_EFFECT, null, transform, transform.parent);
                }
                // Example: with keys "0" and "1" present, starEasy and starNormal are set,
                // openHard becomes 1 and starHard stays -1.
                string mode = "0";
                if (unlockInfo.openGameMode.ContainsKey(mode))
                {
                    starEasy = unlockInfo.openGameMode[mode];
                }
                mode = "1";
                if (unlockInfo.openGameMode.ContainsKey(mode))
                {
                    openHard = 1;
                    starNormal = unlockInfo.openGameMode[mode];
                }
                mode = "2";
                if (unlockInfo.openGameMode.ContainsKey(mode))
                {
                    openHard = 2;
                    starHard = unlockInfo.openGameMode[mode];
                }
                // Only the badge whose index matches openHard is shown.
                for (int i = 0; i < mapHard.Length; i++)
                {
                    if (i == openHard)
                    {
                        mapHard[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mapHard[i].gameObject.SetActive(false);
                    }
                }

                // The stars shown are the lowest of the three counts. Easy 3, normal 2 and hard
                // missing (-1) gives -1, so no stars appear; 3, 2 and 1 gives one star.
                float star = starEasy;
                if (star > starNormal)
                {
                    star = starNormal;
                }
                if (star > starHard)
                {
                    star = starHard;
                }
                if (star > 0)
                {
                    for (int i = 0; i < star; i++)
                    {
                        mapStar[i].gameObject.SetActive(true);
                    }
                }
                lockMap.gameObject.SetActive(false);
                // If the first saved selection for this model is this map, the tile selects itself
                // and the difficulty panels refill without a click.
                string[] select = info.selectMap[model];
                if (select[0] == map.id.ToString())
                {
                    OnMapSelectClick(gameObject);
                }
                mapOpenLvl.gameObject.SetActive(false);
                collider.enabled = true;
                return;
            }
            // Locked map: "%s" in the label is replaced by the open level. Once replaced the
            // placeholder is gone, so later enables leave the text as it is.
            UILabel lab = mapOpenLvl.GetChild(0).GetComponent<UILabel>();
            lab.text = lab.text.Replace("%s", map.openLvl);
            lab.color = Color.yellow;
        }
        // Reached both by a locked map and by a mapIdx past the end of the list.
        collider.enabled = false;
        lockMap.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs on click and also from OnEnable for the saved map. It uses the fields OnEnable filled,
    /// so map must already be set.
    /// </summary>
    void OnMapSelectClick(GameObject obj)
    {
        if (model == GameValueDefine.PVP_PVE.PVE_FB)        //副本界面没有星级和相关东西
        {
            if (FBObject)
            {
                FBObject.SetActive(true);
            }
            if (TDObject)
            {
                TDObject.SetActive(false);
            }
        }
        else
        {
            if (TDObject)
            {
                TDObject.SetActive(true);
            }
            if (FBObject)
            {
                FBObject.SetActive(false);
            }
        }
        SetSelectStatus();
        //MapSelect Event
        WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.SELECT_MAP, GameValueDefine.PVE_DIFFICULTY_MODE.NONE, map.id, starEasy, openHard, model);
        WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.SELECT_MAP, GameValueDefine.PVE_DIFFICULTY_MODE.EASY, map.id, starEasy, openHard, model);
        WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.SELECT_MAP, GameValueDefine.PVE_DIFFICULTY_MODE.NORMAL, map.id, starNormal, openHard, model);
        WindowHelper.SendNotifyEvent(LobbyEnum.LOBBY_MAP.SELECT_MAP, GameValueDefine.PVE_DIFFICULTY_MODE.HARD, map.id, starHard, openHard, model);
    }

    /// <summary>
    /// Hides the previously selected tile's sprite, shows this one and stores this tile as the new
    /// selection.
    /// </summary>
    public void SetSelectStatus()
    {
        if (null != selectMapCache)
        {
            selectMapCache.selectMap.gameObject.SetActive(false);
        }
        selectMap.gameObject.SetActive(true);
        selectMapCache = this;
    }

    public void PveModelInfoInitOk(GameValueDefine.PVE_DIFFICULTY_MODE hard)
    {

    }

}
