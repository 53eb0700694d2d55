using UnityEngine;

// The GUI mask over the screen, with its hint text.
public class warGUImask : MonoBehaviour
{
	public static warGUImask Instace;
	public UILabel hintText;

	void Awake()
	{
		Instace = this;
	}
}
