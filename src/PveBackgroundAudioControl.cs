using UnityEngine;

// The background music of the tower-defence map: the waiting tune between waves, the combat tune in a wave.
public class PveBackgroundAudioControl : MonoBehaviour
{
	public string m_CurAudio = "";

	public void WaitAudioPlay()
	{
		m_CurAudio = "wait";
		Debug.Log("PveBackgroundAudio " + m_CurAudio);
	}

	public void CombatAudioPlay()
	{
		m_CurAudio = "combat";
		Debug.Log("PveBackgroundAudio " + m_CurAudio);
	}
}
