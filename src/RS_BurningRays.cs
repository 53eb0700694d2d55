/*
 * A skill that only sets its identity on wake and takes all other behaviour from RS_SkillBase.
 */
using UnityEngine;

public class RS_BurningRays : RS_SkillBase {
    public RS_BurningRays() {
        ;
    }
    // Use this for initialization
    void Awake() {
        m_RSID = StaticData.RoleSkills.RS_BurningRays;
    }

    public override void PrintMe()
    {
        print("this is RS_BurningRays");
    }
}
