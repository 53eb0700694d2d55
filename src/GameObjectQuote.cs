using UnityEngine;

/// <summary>
/// References to parts of a character: LookAt is the aiming part that carries GetLookAtX.
/// </summary>
public class GameObjectQuote : MonoBehaviour
{
	public GameObject LookAt;
}
