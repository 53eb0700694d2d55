/*
 * PVE room settings panel built on SavePanel. It only holds Inspector references to player slots,
 * map image, labels, buttons and hero select parts; its lifecycle and notify overrides do nothing.
 */
using UnityEngine;
using System;
using JALMENO.RPC;
using OBVOBEX;
using GameProtocol;

/// <summary>
/// PVE房间设置页面控制脚本
/// </summary>
public class PveRoomInfoSet : SavePanel
{
    public RoomPlayerInfo[] playerInfos;
    public UITexture mapImg;
    public UILabel roomNameLab;
    public UILabel mapName;
    public UILabel matchTime;
    public UILabel modeShowTxt;
    public GameObject randomMap;
    public GameObject startBtn;
    public GameObject backBtn;

    /// <summary>
    /// 详情选人界面使用的六个头像
    /// </summary>
    public UITexture[] roomSelectHero;

    /// <summary>
    /// 详情界面使用的英雄选择界面
    /// </summary>
    public GameObject selectHeroPanel;

    public override void OnAwake()
    {
    }

    public override void OnEnableIt()
    {
    }

    public override void OnDisableIt()
    {
    }

    /// <summary>
    /// A null mark means the panel has no target enum value.
    /// </summary>
    public override Enum GetTargetMark()
    {
        return null;
    }

    public override void ResumeNotify()
    {

    }
}
