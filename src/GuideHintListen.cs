/*
 * Timed step that shows hintContent in the text hint on start. nextStep hides that hint and
 * schedules OnGuideStepOk after m_InvokeTime seconds.
 */
using UnityEngine;

public class GuideHintListen : GuideTimerTrigger
{
    public bool m_imgSwicth = false;
    public string m_iconName;
    public string hintTitle;
    public string hintContent;
    public Vector3 iconScale;
    public override void StartTrigger(GuideModel model = null)
    {
        warGUI.GuiObj["Hint_Text"].GetComponent<HintText>().updateInf(hintContent);
        HintManage.Instance.AddHintGv(HintManage.warGuiHint.TextHint, true, 0);

        base.StartTrigger(model);
    }

    public virtual void nextStep()
    {
        Invoke("OnGuideStepOk", m_InvokeTime);
        HintManage.Instance.AddHintOther(HintManage.warGuiHint.TextHint, false, 0);
    }
}
