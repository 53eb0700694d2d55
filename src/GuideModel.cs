/*
 * Runs a guide as an ordered list of trigger objects. StartGuide starts step 0, and each
 * OnGuideStepOk from the current or a later step starts the next step, until the last one ends the
 * guide. Starting a step starts every GuideTrigger component on that object, and a trigger's
 * mainTrigger stands in for it when finding its step. A guide that is not single-step tells
 * GuideLoader to advance when it ends.
 */
using UnityEngine;

public class GuideModel : UWindowNode
{
    public bool isSingleStep;
    public GuideTrigger[] m_GuideTriggers;

    protected GuideTrigger m_CurTrigger;

    int m_CurStep = 0;

    bool m_GuideStarted;

    public virtual void StartGuide()
    {
        if (m_GuideStarted == false)
        {
            m_CurStep = 0;
            m_GuideStarted = true;
            StartTrigger(m_GuideTriggers[0]);
        }
    }

    public int GetCurStep()
    {
        return m_CurStep;
    }

    public override void OnAwake()
    {
        OnStart();
    }

    public override void OnEnableIt()
    {
    }

    public override void OnDisableIt()
    {
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnGuideOver()
    {
        if (m_CurTrigger != null)
        {
            m_CurTrigger.StopTrigger();
        }

        if (gameObject)
        {
            if (isSingleStep == false && null != GuideLoader.Instance)
            {
                GuideLoader.Instance.OnGuideFinish(gameObject);
            }

            m_GuideStarted = false;
        }
    }

    /// <summary>
    /// Returns the array length for a trigger not in the list, so such a report is never treated as
    /// stale.
    /// </summary>
    int GetGuideStep(GuideTrigger trigger)
    {
        int index = 0;

        foreach (GuideTrigger t in m_GuideTriggers)
        {
            if (t == trigger)
            {
                return index;
            }

            index++;
        }

        return index;
    }

    public virtual void OnGuideStepOk(GuideTrigger trigger)
    {
        // Reports from passed steps are ignored: at step 2, a trigger at index 1 returns here.
        if (m_CurStep > GetGuideStep((trigger.mainTrigger == null) ? trigger : trigger.mainTrigger))
        {
            return;
        }

        m_CurTrigger = (trigger.mainTrigger == null) ? trigger : trigger.mainTrigger;
        if (((trigger.mainTrigger == null) ? trigger : trigger.mainTrigger) == m_GuideTriggers[m_GuideTriggers.Length - 1])
        {
            OnGuideOver();
            return;
        }

        // Compared before the increment, so m_CurStep then points at the step to start.
        if (m_CurStep++ < m_GuideTriggers.Length)
        {
            StartTrigger(m_GuideTriggers[m_CurStep]);
        }
        else
        {
            OnGuideOver();
        }
    }

    /// <summary>
    /// Calls SkipGuideTriggerOver on the triggers of every step after the current one without
    /// starting them; the current step's triggers are not skipped.
    /// </summary>
    public void SkipGuideOver()
    {
        while (true)
        {
            if (++m_CurStep < m_GuideTriggers.Length)
            {
                GuideTrigger[] triggers = m_GuideTriggers[m_CurStep].GetComponents<GuideTrigger>();
                if (triggers != null)
                {
                    foreach (GuideTrigger t in triggers)
                    {
                        t.SkipGuideTriggerOver();
                    }
                }
            }
            else
            {
                break;
            }
        }
    }

    void StartTrigger(GuideTrigger trigger)
    {
        GuideTrigger[] triggers = trigger.GetComponents<GuideTrigger>();
        if (triggers != null)
        {
            foreach (GuideTrigger t in triggers)
            {
                t.StartTrigger(this);
            }
        }
    }
}
