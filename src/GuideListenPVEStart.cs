/*
 * Started by the network level-load call. It switches the centre GUI to guide mode and listens for
 * game start and for the race panel closing. On game start it turns off auto start and moves the
 * hint arrow onto the race panel at the inspector-set offsets. When the race panel closes it
 * returns the arrow to HintManage and completes.
 */
using UnityEngine;

public class GuideListenPVEStart : GuideTrigger
{
    public string hintTxt;
    public Vector3 arrowV3;
    public Vector3 outLineV3;
    public Vector3 outLineScaleV3;
    public void OnNetworkLoadedLevel()
    {
        base.StartTrigger();
        warGUIcentre.Instance.GameStart += new gameStart(gameStart);
        warGUIraceSelect.Instance.closeEvent += new closeEvents(gameFinishStart);
        warGUIcentre.Instance.m_GuideMode = true;
    }

    void gameStart(string warModel)
    {
        Debug.Log("+++++++++++++++++++++++++I start games" + warModel);
        warGUIraceSelect.Instance.autoStart = false;
        warGUIcentre.Instance.m_GuideMode = true;
        // Invoke with no delay runs rolePanel outside this event handler.
        Invoke("rolePanel", 0);
    }

    void rolePanel()
    {
        warGUImask.Instance.hintText.text = hintTxt;
        warGUI.GuiObj["Hint_Arrow"].transform.parent = warGUI.GuiObj["GUI_Race"].transform;
        warGUI.GuiObj["Hint_Arrow"].transform.localPosition = arrowV3;
        warGUI.GuiObj["Hint_Arrow"].GetComponent<HintArrow2D>().m_flashOutLine.transform.localPosition = outLineV3;
        warGUI.GuiObj["Hint_Arrow"].GetComponent<HintArrow2D>().m_flashOutLine.transform.localScale = outLineScaleV3;
        warGUI.GuiObj["Hint_Arrow"].GetComponent<HintArrow2D>().m_tips.text = "点选人物卡牌";
    }

    void gameFinishStart(int Num)
    {
        // Unsubscribed first so later closes of the race panel do not complete the step again.
        warGUIraceSelect.Instance.closeEvent -= new closeEvents(gameFinishStart);
        try
        {
            warGUI.GuiObj["Hint_Arrow"].transform.parent = warGUI.GuiObj["HintManage"].transform;
            warGUI.GuiObj["Hint_Arrow"].transform.localPosition = new Vector3(0, 0, 0);
        }
        catch
        {
            Debug.LogWarning("There was no warGUI Hint_Arrow or hintManage Object!");
        }
        OnGuideStepOk();
    }

}
