/*
 * Shows hintContent as a text hint and completes when the local player's role enters the monster
 * target area. On completion it hides the hint and removes the area listener.
 */
using UnityEngine;

public class GuideHintFindMonster : GuideTrigger
{
    public string hintContent;


    public override void StartTrigger(GuideModel model = null)
    {
        HintManage.Instance.AddHintOther(HintManage.warGuiHint.TextHint, true, 0);
        // GuiObj is indexed directly, so a missing "Hint_Text" entry throws before the listener is
        // added.
        warGUI.GuiObj["Hint_Text"].GetComponent<HintText>().updateInf(hintContent);

        MonsterTargetPosition.Instance.AddTriggerEnterEvent(new TriggerEnterEvent(OnColliderGuardianAngels));

        base.StartTrigger(model);
    }

    public void OnColliderGuardianAngels(RoleAttributeBase role)
    {
        try
        {
            if (role == SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute)
            {
                OnGuideStepOk();
            }
        }
        catch
        {
        }
    }

    public override void OnGuideStepOk()
    {
        HintManage.Instance.AddHintOther(HintManage.warGuiHint.TextHint, false, 0);

        base.OnGuideStepOk();
        MonsterTargetPosition.Instance.DecTriggerEnterEvent(new TriggerEnterEvent(OnColliderGuardianAngels));
    }
}
