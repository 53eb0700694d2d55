using UnityEngine;
using System.Collections.Generic;

// The in-game GUI by name: its panels and hint objects (keys such as "Hint_Text", "GUI_Race", "HintManage").
public static class warGUI
{
	public static Dictionary<string, GameObject> GuiObj = new Dictionary<string, GameObject>();

	public static void showGameObj(GameObject go, bool show)
	{
		go.SetActive(show);
	}
}
