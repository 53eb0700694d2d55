/*
 * Waits for the network group login. Unless m_Role2Choice is AnyOne, it then selects that role,
 * passes two panel name lists to GUIGuideStart and limits the trap window to the sting trap for
 * the first monster group. It may show the control hint, and in every case completes the step.
 */
using UnityEngine;

public class GuideLevelLoadedTrigger :GuideTrigger
{
    public bool showCtrl = false;
    public StaticData.RoleAct m_Role2Choice = StaticData.RoleAct.CannonMan;
    protected override void Awake()
    {
        base.Awake();
        // Without a spawner in the scene nothing subscribes, and this step has no way to complete.
        if (SpawnPlayerInGroup.Instance)
        {
            SpawnPlayerInGroup.Instance.OnNetWorkLoginGroupOk += new SpawnPlayerInGroup.EventOnNetWorkLoginGroupOk(OnNetWorkLoginGroupOk);
        }
    }

    public void OnNetWorkLoginGroupOk()
    {
        Debug.Log("Come to OnNetWorkLoginGroupOk select role!");
        if (m_Role2Choice != StaticData.RoleAct.AnyOne)
        {
            SpawnPlayerInGroup.Instance.SelectRace((int)m_Role2Choice);

            string[] exPanelList = new string[] { "GUI_Sight", "redEnergy", "blueEnergy", "Pve_Tc" };
            string[] onPanelList = new string[] { "GUI_Race", "Pve_Score", "Pvp_GameOver", "Pvp_Score" };
            warGUIcentre.Instance.GUIGuideStart(exPanelList, onPanelList);

            StaticData.RoleTraps[] setRoleTraps = new StaticData.RoleTraps[]
            {
                StaticData.RoleTraps.RT_Sting
            };

            StaticData.MonsterPrefabID[] monsterIDs1 = MonsterSpawn.GetMonsterIDs(0);

            warGUI.GuiObj["GUI_TrapWin"].GetComponent<warPveTrapWin>().changIcon(monsterIDs1, setRoleTraps);
        }

        if (showCtrl)
        {
            warGUI.showGameObj(warGUI.GuiObj["Hint_Ctr"], true);
        }

        OnGuideStepOk();
    }
}
