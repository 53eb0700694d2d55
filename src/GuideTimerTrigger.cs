using UnityEngine;

// A step that completes m_InvokeTime seconds after it starts.
public class GuideTimerTrigger : GuideTrigger
{
	public float m_InvokeTime;

	public override void StartTrigger(GuideModel model = null)
	{
		base.StartTrigger(model);
		Invoke("OnGuideStepOk", m_InvokeTime);
	}
}
