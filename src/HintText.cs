using UnityEngine;

// The guide's text hint panel ("Hint_Text").
public class HintText : MonoBehaviour
{
	public UILabel m_content;

	public void updateInf(string content)
	{
		m_content.text = content;
	}
}
