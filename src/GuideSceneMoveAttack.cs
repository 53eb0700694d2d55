using System.Collections;
using UnityEngine;

// The move-and-attack stage: it starts only once the level is loaded (the "Player" object is there),
// which CheckLoadedLevel (run by its GuideMoveAttackTimerTrigger) waits for.
public class GuideSceneMoveAttack : GuideModel
{
	bool m_LevelLoaded;

	public override void StartGuide()
	{
		if (m_LevelLoaded)
		{
			base.StartGuide();
		}
	}

	public IEnumerator CheckLoadedLevel()
	{
		while (!GameObject.FindGameObjectWithTag("Player"))
		{
			yield return null;
		}

		m_LevelLoaded = true;
		StartGuide();
	}
}
