using UnityEngine;

// The GUI mask over the screen, with its hint text.
public class warGUImask : MonoBehaviour
{
	public static warGUImask Instance;
	public UILabel hintText;

	void Awake()
	{
		Instance = this;
	}
}
