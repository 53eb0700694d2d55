// Stand-in for the Unity 4 engine (UnityEngine): Input and KeyCode; the host presses keys with Input.SetKey.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		G = 103,
		Mouse0 = 323
	}

	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static List<KeyValuePair<KeyCode, bool>> s_Pending = new List<KeyValuePair<KeyCode, bool>>();

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

		// Host: press (true) or release (false) a key; it takes effect at the next Engine.Step.
		public static void SetKey(KeyCode key, bool down) { s_Pending.Add(new KeyValuePair<KeyCode, bool>(key, down)); }

		internal static void NextFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (KeyValuePair<KeyCode, bool> p in s_Pending)
			{
				if (p.Value && s_Held.Add(p.Key)) s_Down.Add(p.Key);
				else if (!p.Value && s_Held.Remove(p.Key)) s_Up.Add(p.Key);
			}
			s_Pending.Clear();
		}
		internal static void Reset()
		{
			s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Pending.Clear();
		}
	}
}
