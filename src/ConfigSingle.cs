using UnityEngine;

/// <summary>
/// The game's configuration object. stand_alone and m_stand_alone are one setting: play without the server.
/// </summary>
public class ConfigSingle : MonoBehaviour
{
	public static ConfigSingle Instance;
	public static bool stand_alone = true;

	public bool m_stand_alone
	{
		get { return stand_alone; }
		set { stand_alone = value; }
	}

	void Awake()
	{
		Instance = this;
	}
}
