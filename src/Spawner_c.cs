using UnityEngine;

namespace Protocol
{
	// Makes a monster from its prefab.
	public class Spawner_c
	{
		public static Object Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
		{
			return Object.Instantiate(prefab, pos, rot);
		}
	}
}
