using UnityEngine;

// The start panel; its hero-select button is on while the local player stands healed in the guard area.
public class warGUIStarting : MonoBehaviour
{
	public static warGUIStarting Instance;
	public bool m_HeroSelectButton = false;

	void Awake()
	{
		Instance = this;
	}

	public void _switchHeroSelectButton(bool on)
	{
		m_HeroSelectButton = on;
	}
}
