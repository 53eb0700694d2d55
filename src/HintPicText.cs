using UnityEngine;

// The guide's hint panel with a text and an icon ("Hint_PicText").
public class HintPicText : MonoBehaviour
{
	public UILabel m_content;
	public UISprite m_icon;

	public void updateInf(string content, string iconName)
	{
		m_content.text = content;
		m_icon.spriteName = iconName;
	}
}
