using System.Collections.Generic;

// A step completed by a call-back from the game; the map holds the steps waiting for theirs.
public class GuideStepCallBackTrigger : GuideTrigger
{
	static Dictionary<string, GuideStepCallBackTrigger> m_CallBackMap = new Dictionary<string, GuideStepCallBackTrigger>();

	public static void CleanMap()
	{
		m_CallBackMap.Clear();
	}
}
