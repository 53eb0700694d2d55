using UnityEngine;

// A monster path: its points in walking order.
public class LinkedPointPathComponent : MonoBehaviour
{
	public int pathID;
	public Transform[] m_Points = new Transform[0];
}
