using UnityEngine;

// The guide's pointing arrow: its flashing outline and its tip label.
public class HintArrow2D : MonoBehaviour
{
	public GameObject m_flashOutLine;
	public UILabel m_tips;
}
