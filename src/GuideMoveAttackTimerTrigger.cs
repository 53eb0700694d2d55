/*
 * Timer step that starts only once an object tagged "Player" exists, retrying each second with the
 * same model. When its model is a GuideSceneMoveAttack, Awake also runs that model's level-load
 * check coroutine.
 */
using UnityEngine;

public class GuideMoveAttackTimerTrigger : GuideTimerTrigger
{
    protected override void Awake()
    {
        Debug.Log("Come to GuideMoveAttackTimerTrigger!");

        if (m_GuideModel && m_GuideModel.GetType() == typeof(GuideSceneMoveAttack))
        {
            Debug.Log("Come to GuideMoveAttackTimerTrigger in side!");

            StartCoroutine(((GuideSceneMoveAttack)m_GuideModel).CheckLoadedLevel());
        }
    }

    public override void StartTrigger(GuideModel model = null)
    {
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            base.StartTrigger(model);
        }
        else
        {
            // Cancels any pending retry first so retries never stack; it tries again each second
            // with the same model.
            m_RetryModel = model;
            CancelInvoke("RetryStartTrigger");
            Invoke("RetryStartTrigger", 1);
        }
    }

    /// <summary>
    /// Kept for the retry, because Invoke cannot pass arguments.
    /// </summary>
    GuideModel m_RetryModel;
    void RetryStartTrigger()
    {
        StartTrigger(m_RetryModel);
    }
}
