/*
 * Turns the target set by AIOfCharacter into facing and attacks. Each frame, while a target exists
 * and the role is alive, Update turns PlayerMesh and LookAtX toward it. AttackTarget starts the
 * CheckAttack loop when it is not already running, and the loop runs until SetTarget(null) or
 * death. Within 10 units with the skill ready, it casts a random shortcut skill with a 10-second
 * cooldown; otherwise it presses and releases fire. After each action it waits attackInterval.
 */
using UnityEngine;
using System.Collections;

public class AutoFighting : MonoBehaviour
{

    bool CanUseSkill = true;


    private RoleAttributeBase CurrentTarget;

    public Transform PlayerMesh;
    public Transform LookAtX;
    public RoleAttributeBase role;
    public RoleSkillControl roleSkillControl;
    public float Rotspeed = 5;
    public float attackInterval = 3;       //攻击间隔
    public float[] attackInterval_Mode;       //攻击间隔
    public float[] rotSpeed_Mode;       //旋转速度
    bool isFighting = false;


    void Start()
    {
        if (PlayerMesh == null)
        {

            // LookAtX is found under PlayerMesh below, so PlayerMesh has to be found here first.
            PlayerMesh = transform.FindChild("PlayerMesh");
        }

        if (LookAtX == null)
        {
            LookAtX = PlayerMesh.FindChild("LookAtX");
        }

        if (!role)
            role = GetComponent<RoleAttributeBase>();
        if (!roleSkillControl)
            roleSkillControl = GetComponent<RoleSkillControl>();
    }


    void ResetSkill()
    {
        CanUseSkill = true;
    }


    //释放技能
    IEnumerator CheckAttack()
    {
        if (isFighting == true)
        {
            yield return null;
        }
        isFighting = true;

        while (CurrentTarget != null && role.IsDead() == false)
        {
            if (CanUseSkill && (CurrentTarget.transform.position - transform.position).magnitude < 10)
            {
                CanUseSkill = false;
                // The int overload of Random.Range excludes the upper bound, so the key is 0, 1 or
                // 2.
                roleSkillControl.OnKeyShortCutDown(UnityEngine.Random.Range(0, 3));
                // ResetSkill reopens the skill after 10 seconds, independent of attackInterval.
                Invoke("ResetSkill", 10);
            }
            else
            {
                // Press and release are 0.2 s apart, like a short click.
                roleSkillControl.OnKeyFireLeftDown();
                yield return new WaitForSeconds(0.2f);
                roleSkillControl.OnKeyFireLeftUp();
            }
            yield return new WaitForSeconds(attackInterval);
        }
        isFighting = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (CurrentTarget != null && role.IsDead() == false)
        {
            LookTarget();
        }
    }

    public void SetTarget(RoleAttributeBase t)
    {
        CurrentTarget = t;
    }

    public void AttackTarget()
    {
        if (isFighting == false)
        {
            StartCoroutine(CheckAttack());
        }
    }


    //1战士 2法师 3弓箭手
    public void SetMode(int mode)
    {
        if (rotSpeed_Mode.Length > mode)
        {
            Rotspeed = rotSpeed_Mode[mode];
        }
        if (attackInterval_Mode.Length > mode)
        {
            attackInterval = attackInterval_Mode[mode];
        }
    }

    public void LookTarget()
    {
        if (!CurrentTarget)
        {
            return;
        }
        // Both positions are flattened to y = 0, so only the horizontal direction is used for
        // turning.
        Vector3 mypos = new Vector3(transform.position.x, 0, transform.position.z);
        Vector3 tarpos = new Vector3(CurrentTarget.transform.position.x, 0, CurrentTarget.transform.position.z);
        Quaternion tarR = Quaternion.FromToRotation(transform.forward, tarpos - mypos);
        tarR = new Quaternion(0, tarR.y, tarR.z, tarR.w);
        // Moving toward the target by Time.deltaTime * Rotspeed each frame gives a smooth turn; a
        // larger Rotspeed turns faster.
        PlayerMesh.localRotation = Quaternion.Slerp(PlayerMesh.localRotation,
                                        tarR, Time.deltaTime * Rotspeed);

        if (LookAtX != null)
        {
            Quaternion x = Quaternion.LookRotation(CurrentTarget.transform.position - LookAtX.position);
            x = new Quaternion(x.x, 0, tarR.z, x.w);
            LookAtX.localRotation = Quaternion.Slerp(LookAtX.localRotation, x,
                                        Time.deltaTime * Rotspeed);
        }

    }


}
