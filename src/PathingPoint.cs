using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's patrol points for the AI companions.
/// </summary>
public class PathingPoint : MonoBehaviour
{
	public static PathingPoint Points;
	public List<GameObject> points = new List<GameObject>();

	void Awake()
	{
		Points = this;
	}

	void OnDestroy()
	{
		if (Points == this)
		{
			Points = null;
		}
	}
}
