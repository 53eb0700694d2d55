using UnityEngine;

// The race select panel: closing it with a role card picks that race.
public class warGUIraceSelect : MonoBehaviour
{
	public static warGUIraceSelect Instance;
	public event closeEvents closeEvent;
	public bool autoStart = true;
	public GameObject _tempobj;

	void Awake()
	{
		Instance = this;
	}

	public void Close(int race)
	{
		if (SpawnPlayerInGroup.Instance)
			SpawnPlayerInGroup.Instance.SelectRace(race);
		if (closeEvent != null)
			closeEvent(race);
	}
}
