using UnityEngine;

/// <summary>
/// The attributes of a selectable scene object.
/// </summary>
public class ObjAttribute : MonoBehaviour
{
}
