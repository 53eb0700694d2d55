using UnityEngine;

// The trap buttons of the tower-defence game.
public class warGUITrap : MonoBehaviour
{
	public static warGUITrap Instance;
	public bool m_ButtonVisible = false;

	void Awake()
	{
		Instance = this;
	}

	public void SetButtonVisible(bool visible)
	{
		m_ButtonVisible = visible;
	}
}
