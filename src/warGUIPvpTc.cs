using UnityEngine;

// The PvP score panel: the red and blue team totals.
public class warGUIPvpTc : MonoBehaviour
{
	public static warGUIPvpTc Instance;
	public UILabel m_redScore;
	public UILabel m_blueScore;

	void Awake()
	{
		Instance = this;
	}

	public void scoreRefresh(int red, int blue)
	{
		m_redScore.text = red.ToString();
		m_blueScore.text = blue.ToString();
	}
}
