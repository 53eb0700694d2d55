using UnityEngine;
using System.Collections.Generic;

// The in-game GUI centre: wave and guard HP display, anger skill slots, game start and game over.
public class warGUIcentre : MonoBehaviour
{
	public static warGUIcentre Instance;
	public event gameStart GameStart;

	public bool m_GuideMode = false;
	public bool GUIStartSwicth = false;
	public int _watchmenHpCurValue = 100;
	public int _watchmenHpMaxValue = 100;
	public int m_CurWave;
	public int m_WaveNum;
	public int m_NextWaveTime;
	public Dictionary<int, int> m_AngerSkills = new Dictionary<int, int>();
	public bool m_GameOver = false;
	public int m_GameOverResult;//0 过关, 1 失败
	public string m_KilledMonsterIDs = "";

	// The GUI's objects, inactive ones included, go into warGUI.GuiObj by name.
	void Awake()
	{
		Instance = this;
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
			warGUI.GuiObj[t.name] = t.gameObject;
	}

	// The game's GUI starts; listeners hear the game mode.
	public void GUIStart()
	{
		GUIStartSwicth = false;
		m_GameOver = false;
		Debug.Log("GUIStart");
		if (GameStart != null)
			GameStart(Netbase.Singleton.m_IsPvPMode.ToString());
	}

	// The guide's GUI: the first panels are hidden, the second shown.
	public void GUIGuideStart(string[] hidePanels, string[] showPanels)
	{
		foreach (string name in hidePanels)
			ShowPanel(name, false);
		foreach (string name in showPanels)
			ShowPanel(name, true);
	}

	void ShowPanel(string name, bool show)
	{
		if (warGUI.GuiObj.ContainsKey(name) && warGUI.GuiObj[name])
			warGUI.showGameObj(warGUI.GuiObj[name], show);
	}

	public void AngerSkillList(int index, int skillId)
	{
		m_AngerSkills[index] = skillId;
		Debug.Log("AngerSkillList " + index + " " + skillId);
	}

	public void AngerDelSkillList(int index, int skillId)
	{
		m_AngerSkills.Remove(index);
		Debug.Log("AngerDelSkillList " + index + " " + skillId);
	}

	public void WaveValue(GameValueDefine.PVP_PVE mode, int nextWaveTime, int waveNum, int difficultyMode)
	{
		m_NextWaveTime = nextWaveTime;
		m_WaveNum = waveNum;
		Debug.Log("WaveValue " + mode + " next wave " + waveNum + " in " + nextWaveTime + "s, difficulty " + difficultyMode);
	}

	public void ShowWaveValue(int wave)
	{
		m_CurWave = wave;
	}

	public void SetWatchmenHp(int hpCur, int hpMax)
	{
		_watchmenHpCurValue = hpCur;
		_watchmenHpMaxValue = hpMax;
		Debug.Log("SetWatchmenHp " + hpCur + "/" + hpMax);
	}

	// The result of the game; the over panel shows.
	public void PveGameOver(int result, int guardHP, int crystal, int p3, int p4, int p5, int p6, int p7, int p8, float p9,
		int p10, int p11, float p12, int mapId, int difficultyMode, int p15, int p16, string killedMonsterIDs)
	{
		m_GameOver = true;
		m_GameOverResult = result;
		m_KilledMonsterIDs = killedMonsterIDs;
		Debug.Log("PveGameOver result " + result + " guard " + guardHP + " crystal " + crystal + " map " + mapId + " difficulty " + difficultyMode + " killed " + killedMonsterIDs);
		if (warGUIPveOverPanel.Instance)
			warGUI.showGameObj(warGUIPveOverPanel.Instance.gameObject, true);
	}
}
