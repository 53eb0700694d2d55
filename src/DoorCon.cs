using UnityEngine;

// The gate of the tower-defence map; it collapses when the first wave starts.
public class DoorCon : MonoBehaviour
{
	public bool m_Collapsed = false;

	public void collapsed()
	{
		m_Collapsed = true;
		gameObject.SetActive(false);
	}
}
