/*
 * A skill that only sets its identity on wake and takes all other behaviour from RS_SkillBase.
 */
using UnityEngine;

public class RS_CripplingShot : RS_SkillBase {
    public RS_CripplingShot() {
        ;
    }
    // Use this for initialization
    void Awake() {
        m_RSID = StaticData.RoleSkills.RS_CripplingShot;
    }

    public override void PrintMe()
    {
        print("this is RS_CripplingShot");
    }
}
