/*
 * Completes when the local player's role enters the monster target area, registering the enter
 * listener on start and removing it once the step is done.
 */
using UnityEngine;

public class GuideGuardianAngelsTrigger : GuideTrigger
{
    public override void StartTrigger(GuideModel model = null)
    {
        base.StartTrigger(model);
        MonsterTargetPosition.Instance.AddTriggerEnterEvent(new TriggerEnterEvent(OnColliderGuardianAngels));
    }

    public void OnColliderGuardianAngels(RoleAttributeBase role)
    {
        // Any exception here, such as no local player yet, is swallowed and the step stays open.
        try
        {
            if (role == SpawnPlayerInGroup.Instance.GetLocalPlayerInfo().m_RoleAttribute)
            {
                OnGuideStepOk();
            }
        }
        catch
        {
        }
    }

    public override void OnGuideStepOk()
    {
        base.OnGuideStepOk();
        MonsterTargetPosition.Instance.DecTriggerEnterEvent(new TriggerEnterEvent(OnColliderGuardianAngels));
    }
}
