using UnityEngine;

// Shows and hides the guide's hint objects, each reached by its warGUI.GuiObj key.
public class HintManage : MonoBehaviour
{
	public enum warGuiHint
	{
		KeyGHint,
		TextHint,
		PicTextHint,
		KeyCHint,
	}

	// The GuiObj key of each hint, in warGuiHint order.
	static readonly string[] m_HintNames = { "Hint_Key_G", "Hint_Text", "Hint_PicText", "Hint_Key_C" };

	public static HintManage Instance;

	void Awake()
	{
		Instance = this;
	}

	// Shows the hint alone (the other hints are hidden), or hides it.
	public void CoolHint(warGuiHint hint, bool show)
	{
		if (show)
		{
			foreach (warGuiHint h in System.Enum.GetValues(typeof(warGuiHint)))
			{
				ShowHint(h, false);
			}
		}

		ShowHint(hint, show);
	}

	// AddHintGv and AddHintOther show or hide the same hint object (callers show with one and hide
	// with the other); the slot is always 0.
	public void AddHintGv(warGuiHint hint, bool show, int slot)
	{
		ShowHint(hint, show);
	}

	public void AddHintOther(warGuiHint hint, bool show, int slot)
	{
		ShowHint(hint, show);
	}

	void ShowHint(warGuiHint hint, bool show)
	{
		GameObject go;
		if (warGUI.GuiObj.TryGetValue(m_HintNames[(int)hint], out go) && go)
		{
			warGUI.showGameObj(go, show);
		}
	}
}
