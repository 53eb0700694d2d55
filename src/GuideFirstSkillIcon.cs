/*
 * A timed guide step that checks for the "Hint_FirstIcon" panel and logs when it is missing,
 * otherwise leaving start and completion to the timer trigger base.
 */
using UnityEngine;

public class GuideFirstSkillIcon : GuideTimerTrigger
{
    public int skillID = 0;
    private string panelName = "Hint_FirstIcon";

    public override void StartTrigger(GuideModel model = null)
    {
        if (warGUI.GuiObj.ContainsKey(panelName))
        {
        }
        else
        {
            Debug.Log("+++++++++++++++++++++++++++++++++++++++++++ skill panel not find");
        }

        base.StartTrigger(model);

    }

    public override void OnGuideStepOk()
    {
        if (warGUI.GuiObj.ContainsKey(panelName))
        {
        }

        base.OnGuideStepOk();
    }
}
