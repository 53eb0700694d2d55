/*
 * Shows the G key hint and completes once monsters start spawning. If spawning is already under
 * way it finishes at once; otherwise it waits for the spawn-start event, then unsubscribes,
 * completes and hides the hint. In both cases it lets the local player change shortcuts.
 */
using UnityEngine;

public class GuideGkey : GuideTrigger
{
    public string hintText;


    public override void StartTrigger(GuideModel model = null)
    {
        base.StartTrigger(model);

        HintManage.Instance.CoolHint(HintManage.warGuiHint.KeyGHint, true);
        HintManage.Instance.AddHintGv(HintManage.warGuiHint.KeyGHint, true, 0);

        if (!MonsterSpawn.isSpawning())
        {
            SpawnPlayerInGroup.Instance.OnStartSpawnMonster += new SpawnPlayerInGroup.EventStartSpawnMonster(OnStartSpawnMonster);
        }
        else
        {
            OnGuideStepOk();
            HintManage.Instance.AddHintGv(HintManage.warGuiHint.KeyGHint, false, 0);
        }

        if (SpawnPlayerInGroup.Instance)
        {
            PlayerInfo pInf = SpawnPlayerInGroup.Instance.GetLocalPlayerInfo();
            if (pInf != null && pInf.m_RoleAttribute != null)
            {
                pInf.CanChangeShortCut = true;
            }
        }
    }

    public void OnStartSpawnMonster()
    {
        // Removing a new delegate for the same method detaches the earlier one, so this runs once.
        SpawnPlayerInGroup.Instance.OnStartSpawnMonster -= new SpawnPlayerInGroup.EventStartSpawnMonster(OnStartSpawnMonster);

        OnGuideStepOk();
        HintManage.Instance.AddHintGv(HintManage.warGuiHint.KeyGHint, false, 0);
    }


}
