using UnityEngine;

// The tower-defence panel: the wave count and the guard HP bar.
public class warGUIPveTc : MonoBehaviour
{
	public static warGUIPveTc Instance;
	public UILabel m_allWave;
	public DefendSchedule m_defendSchedule;

	void Awake()
	{
		Instance = this;
		if (!m_allWave)
			m_allWave = gameObject.AddComponent<UILabel>();
		if (!m_defendSchedule)
			m_defendSchedule = gameObject.AddComponent<DefendSchedule>();
	}
}
