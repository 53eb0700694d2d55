/*
 * Other code registers its callbacks through the three setters, and Update polls the input each
 * frame. It calls fire-down on the frame Mouse0 goes down, fire-up on the frame it comes up, and
 * the shortcut callback for each number key pressed that frame. A callback that is still unset is
 * skipped, so input before registration is lost.
 */
using UnityEngine;
using System;

/// <summary>
/// The local player's keys: the left mouse button fires, Alpha1..Alpha9 are the shortcuts 0..8.
/// </summary>
public class PlayerInPut : MonoBehaviour
{
	static readonly KeyCode[] s_ShortCutKeys = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9 };
	Func<int> m_FireDown;
	Action m_FireUp;
	Action<int> m_ShortCutDown;

	public void SetPlayerFireDown(Func<int> fireDown)
	{
		m_FireDown = fireDown;
	}

	public void SetPlayerFireUp(Action fireUp)
	{
		m_FireUp = fireUp;
	}

	public void SetPlayerShortCutDown(Action<int> shortCutDown)
	{
		m_ShortCutDown = shortCutDown;
	}

	void Update()
	{
		if (m_FireDown != null && Input.GetKeyDown(KeyCode.Mouse0))
		{
			m_FireDown();
		}
		if (m_FireUp != null && Input.GetKeyUp(KeyCode.Mouse0))
		{
			m_FireUp();
		}
		// The index is the key's place in the array, so Alpha3 gives 2; keys pressed in the same
		// frame each make a call, lowest first.
		for (int i = 0; i < s_ShortCutKeys.Length; i++)
		{
			if (m_ShortCutDown != null && Input.GetKeyDown(s_ShortCutKeys[i]))
			{
				m_ShortCutDown(i);
			}
		}
	}
}
