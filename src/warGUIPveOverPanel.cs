using UnityEngine;

// The game over panel of the tower-defence game.
public class warGUIPveOverPanel : MonoBehaviour
{
	public static warGUIPveOverPanel Instance;

	void Awake()
	{
		Instance = this;
	}
}
