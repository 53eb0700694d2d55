/*
 * An artillery shot that sets its skill identity on wake. Like the archer's normal attack, its
 * cooldown follows the role's attack cooldown and it costs no MP. When the local player's own role
 * fires, the main camera shakes with a larger position factor (0.3) and a slower speed (0.02). The
 * front sight is scaled only if a sight instance exists.
 */
using UnityEngine;

public class RS_ArtilleryShell : RS_SkillBase
{
    /// <summary>
    /// Refreshed by ShootVibration on each shot.
    /// </summary>
    private CameraCon m_CameraCon;
    //震动方向
    private Vector3 CameraVibrationDirectionPos = Vector3.back;
    private Vector3 CameraVibrationDirectionRot = Vector3.right;
    //震动幅度系数
    public float VibrationRangePos = 0.3f;
    public float VibrationRangeRot = -0.5f;
    //震动频率系数
    public float VibrationSpeed = 0.02f;

	public RS_ArtilleryShell()
	{
		;
	}
	// Use this for initialization
	void Awake()
	{
        m_RSID = StaticData.RoleSkills.RS_ArtilleryShell;
    }

    public override float GetCDTime()
    {
        // Read from the role on every query, so the cooldown tracks changes to attack cooldown.
        m_CDTime = m_RoleAttribute.GetAttackCD();
        return base.GetCDTime();
    }

    public override void InitSkillMP(int mp)
    {
        // The mp argument is ignored, so the shot is free.
        m_ExpendMP = 0f;
    }

    public override void OnCreateFirePiece(Vector3 pos, Quaternion rot, int pieceID, int targetRoleID)
    {
        //自己进入
        if (m_RoleAttribute.IsMine())
        {
            ShootVibration();
            // Scaling is skipped when no front sight instance exists.
            if (warGUIFrontSight.Instance)
            {
                warGUIFrontSight.Instance.GetSightScale(0.3f);
            }
        }
        base.OnCreateFirePiece(pos, rot, pieceID, targetRoleID);
    }

    /// <summary>
    /// 产生震动
    /// </summary>
    void ShootVibration()
    {
        // The component is fetched from the current main camera on each shot.
        m_CameraCon = Camera.mainCamera.GetComponent<CameraCon>();
        m_CameraCon.CameraVibrationPos(CameraVibrationDirectionPos, VibrationRangePos, VibrationSpeed);
        m_CameraCon.CameraVibrationRot(CameraVibrationDirectionRot, VibrationRangeRot, VibrationSpeed);
    }

}
