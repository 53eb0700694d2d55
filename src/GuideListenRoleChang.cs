/*
 * Step spread over monster waves. When spawning starts it briefly shows a money hint, hides the G
 * key hint and waits for the next-wave notice. That notice shows a wave hint, clears the G key
 * flag and points the player's arrow. Entering the target area then swaps in the C key hint, and
 * closing the race panel restores the G key state, hides the arrow, drops the listeners and
 * completes.
 */
using UnityEngine;

public class GuideListenRoleChang : GuideTrigger
{
    public string hintTxt1;
    public string hintTxt2;
    /// <summary>
    /// Seconds the money hint stays up before moneyhindPanel hides it.
    /// </summary>
    public float m_InvokeTime;
    public string myTitle;
    public string myContent;

    public override void StartTrigger(GuideModel model = null)
    {
        base.StartTrigger(model);
        SpawnPlayerInGroup.Instance.OnStartSpawnMonster += new SpawnPlayerInGroup.EventStartSpawnMonster(OnStartSpawnMonster);
        // Two handlers on one event: OnStartSpawnMonster stays subscribed until the step ends,
        // while StartMoneyShow removes itself after the money hint hides.
        SpawnPlayerInGroup.Instance.OnStartSpawnMonster += new SpawnPlayerInGroup.EventStartSpawnMonster(StartMoneyShow);
    }

    /// <summary>
    /// Shows myContent with the money icon and schedules the hide; since it stays subscribed until
    /// then, a second spawn start within m_InvokeTime queues a second hide.
    /// </summary>
    void StartMoneyShow()
    {
        warGUI.GuiObj["Hint_PicText"].GetComponent<HintPicText>().updateInf(myContent, "moneyIcon");
        HintManage.Instance.AddHintGv(HintManage.warGuiHint.PicTextHint, true, 0);

        Invoke("moneyhindPanel", m_InvokeTime);
    }
    /// <summary>
    /// Hides the picture hint and detaches StartMoneyShow, so later spawn starts no longer show the
    /// money hint.
    /// </summary>
    public void moneyhindPanel()
    {
        HintManage.Instance.AddHintGv(HintManage.warGuiHint.PicTextHint, false, 0);

        SpawnPlayerInGroup.Instance.OnStartSpawnMonster -= new SpawnPlayerInGroup.EventStartSpawnMonster(StartMoneyShow);

    }
    public void OnStartSpawnMonster()
    {
        Debug.Log("++++++++++++++++++++++++++++ NEW WAVE ++++++++++++++++++++++++++");

        // GuiObj is indexed directly here, so a missing "Hint_Key_G" entry throws, unlike in
        // roleSelect where the same access is inside a try.
        warGUI.GuiObj["Hint_Key_G"].SetActive(false);

        // Removed before it is added, so several spawns leave one next-wave handler.
        SpawnPlayerInGroup.Instance.OnNoticeSpawnNextWave -= new SpawnPlayerInGroup.EventNoticeSpawnNextWave(OnNoticeSpawnNextWave);
        SpawnPlayerInGroup.Instance.OnNoticeSpawnNextWave += new SpawnPlayerInGroup.EventNoticeSpawnNextWave(OnNoticeSpawnNextWave);
    }

    /// <summary>
    /// Runs on each next-wave notice until roleSelect detaches it.
    /// </summary>
    public void OnNoticeSpawnNextWave(GameValueDefine.PVP_PVE gMode, int time, int wave, int difficultyMode)
    {
        Debug.Log("++++++++++++++++++++++++++++++++++ time " + time + "+++++++wave" + wave);
        warGUI.GuiObj["Hint_PicText"].GetComponent<HintPicText>().updateInf(hintTxt1, "jiji");
        // Clears the G key flag while the wave hint is up; roleSelect sets it back.
        SpawnPlayerInGroup.m_GKeyDown = false;
        HintManage.Instance.AddHintGv(HintManage.warGuiHint.PicTextHint, true, 0);
        // The target-area listener goes to hintCKey, which removes itself after the first entry.
        MonsterTargetPosition.Instance.AddTriggerEnterEvent(new TriggerEnterEvent(hintCKey));
        if (SpawnPlayerInGroup.Instance && SpawnPlayerInGroup.Instance.GetLocalPlayerInfo() != null)
        {
            // The arrow is shown only when the role and its arrow tip exist; when either is
            // missing nothing is shown and no warning is logged.
            if (SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute != null && ((RoleAttribute)SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute).m_ArrowTip != null)
            {
                ((RoleAttribute)SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute).m_ArrowTip.ShowArrow(true, transform);
            }
        }
        else
        {
            Debug.LogWarning("GetLocalPlayerInfo Error!");
        }
    }

    void hintCKey(RoleAttributeBase role)
    {
        // Only the local player's role entering the area moves on, as in the other guard-area steps.
        if (SpawnPlayerInGroup.Instance.GetLocalPlayerInfo() == null || role != SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute)
        {
            return;
        }

        HintManage.Instance.AddHintOther(HintManage.warGuiHint.PicTextHint, false, 0);

        // The race panel's close is only listened to after the area is reached, so closing it
        // earlier does not end the step.
        warGUIraceSelect.Instance.closeEvent += new closeEvents(roleSelect);
        HintManage.Instance.AddHintOther(HintManage.warGuiHint.KeyCHint, true, 0);

        MonsterTargetPosition.Instance.DecTriggerEnterEvent(new TriggerEnterEvent(hintCKey));
    }

    void roleSelect(int Num)
    {
        // Unsubscribes first so only one close finishes the step, and later waves no longer
        // reach it.
        warGUIraceSelect.Instance.closeEvent -= new closeEvents(roleSelect);
        SpawnPlayerInGroup.Instance.OnStartSpawnMonster -= new SpawnPlayerInGroup.EventStartSpawnMonster(OnStartSpawnMonster);
        SpawnPlayerInGroup.Instance.OnNoticeSpawnNextWave -= new SpawnPlayerInGroup.EventNoticeSpawnNextWave(OnNoticeSpawnNextWave);
        Debug.Log("++++++++++++++++++++++++++++++++++ role select ko");
        // A missing GuiObj entry is caught and logged, so the step still completes below.
        try
        {
            HintManage.Instance.AddHintOther(HintManage.warGuiHint.KeyCHint, false, 0);
            SpawnPlayerInGroup.m_GKeyDown = true;
            warGUI.GuiObj["Hint_Key_G"].SetActive(true);
        }
        catch
        {
            Debug.LogWarning("There was no warGUI GuiObj with name Hint_Key_C or Hint_Key_G!");
        }
        if (SpawnPlayerInGroup.Instance && SpawnPlayerInGroup.Instance.GetLocalPlayerInfo() != null)
        {
            if (SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute != null && ((RoleAttribute)SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute).m_ArrowTip != null)
            {
                ((RoleAttribute)SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute).m_ArrowTip.ShowArrow(false, this.transform);
            }
        }
        else
        {
            Debug.LogWarning("GetLocalPlayerInfo Error!");
        }
        // Completes only after the spawn, next-wave and close listeners are detached.
        OnGuideStepOk();
    }
}
