using System.Collections;
using UnityEngine;

// The move-and-attack stage: it starts once the level is loaded (the scene's SpawnPlayerInGroup is there).
public class GuideSceneMoveAttack : GuideModel
{
	public IEnumerator CheckLoadedLevel()
	{
		while (!SpawnPlayerInGroup.Instance)
		{
			yield return null;
		}

		StartGuide();
	}
}
