using UnityEngine;

// One step of a guide stage. It reports its completion to the GuideModel that started it (or the
// one set on it); a completion that comes before that start is kept and reported at the start.
public class GuideTrigger : MonoBehaviour
{
	// Set on the other triggers of a step's object: they complete as that step.
	public GuideTrigger mainTrigger;
	public GuideModel m_GuideModel;

	bool m_Running;
	bool m_Reported;
	bool m_PendingOk;

	protected virtual void Awake()
	{
		// A trigger belongs to the stage on its object or above it.
		for (Transform t = transform; m_GuideModel == null && t != null; t = t.parent)
		{
			m_GuideModel = t.GetComponent<GuideModel>();
		}
	}

	public virtual void StartTrigger(GuideModel model = null)
	{
		if (model != null)
		{
			m_GuideModel = model;
		}

		m_Running = true;
		m_Reported = false;
		if (m_PendingOk)
		{
			OnGuideStepOk();
		}
	}

	// Reports once a start; completions after the report or after a stop are ignored.
	public virtual void OnGuideStepOk()
	{
		if (m_Reported)
		{
			return;
		}

		if (m_Running && m_GuideModel != null)
		{
			m_Running = false;
			m_Reported = true;
			m_PendingOk = false;
			m_GuideModel.OnGuideStepOk(this);
		}
		else
		{
			m_PendingOk = true;
		}
	}

	public void StopTrigger()
	{
		m_Running = false;
		m_Reported = true;
		m_PendingOk = false;
	}

	// A skipped step never starts, and what it would report is dropped.
	public void SkipGuideTriggerOver()
	{
		StopTrigger();
	}
}
