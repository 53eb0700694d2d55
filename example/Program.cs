/*
 * Builds the scene, lets 0.2 s of frames pass and logs the group in. It then presses G and holds
 * the fire button for 24 steps of 2 s, logging after each one the arrows in flight, the
 * companion's decision, the guard's HP and every monster's HP and position. Last, it releases fire
 * for one short run.
 */
using UnityEngine;

// The start: one stand-alone tower-defence scene, its frames run for some simulated seconds.
public static class Program
{
	public static void Main()
	{
		TowerDefenceScene scene = TowerDefenceScene.Build();
		scene.Run(0.2f);
		SpawnPlayerInGroup.Instance.LoginGroup();
		Debug.Log("== " + Time.time.ToString("0.0") + " s: the player presses G to start the spawn, and holds fire");
		Input.SetKey(KeyCode.G, true);
		Input.SetKey(KeyCode.Mouse0, true);
		for (int i = 0; i < 24; i++)
		{
			scene.Run(2f);
			string line = "== " + Time.time.ToString("0.0") + " s: arrows in flight " + Object.FindObjectsOfType<FirePiece>().Length
				+ ", companion " + scene.companion.GetComponent<AIOfCharacter>().CurrentDecision
				+ ", guard HP " + warGUIcentre.Instance._watchmenHpCurValue + ", monsters:";
			foreach (MonsterAttribute m in Object.FindObjectsOfType<MonsterAttribute>())
				line += " " + m.m_MonsterPrefabID + " HP " + m.HPCur + " at " + m.transform.position;
			Debug.Log(line);
		}
		Input.SetKey(KeyCode.Mouse0, false);
		scene.Run(0.1f);
	}
}
