using System.Collections.Generic;
using UnityEngine;

// Pooled UI objects: one given back is deactivated and kept instead of destroyed.
public class ModelPools
{
	static List<GameObject> ms_Pool = new List<GameObject>();

	public static void Destroy(GameObject go)
	{
		go.SetActive(false);
		if (!ms_Pool.Contains(go))
		{
			ms_Pool.Add(go);
		}
	}
}
