/*
 * The archer's normal attack. Its cooldown follows the role's attack cooldown and it costs no MP.
 * When a fire piece is created for the local player's own role, it first shakes the main camera in
 * both position and rotation and scales the front sight, then lets the base class create the
 * piece.
 */
using UnityEngine;

/// <summary>
/// the normal attack of archer
/// 射箭者，因为需要创建相机震动，只能继承标准的RS_SkillBase走过程
/// </summary>
public class RS_ArrowShoot : RS_SkillBase
{

    /// <summary>
    /// Looked up again by ShootVibration on every shot.
    /// </summary>
    private CameraCon m_CameraCon;

    //震动方向
    private Vector3 CameraVibrationDirectionPos = Vector3.back;
    private Vector3 CameraVibrationDirectionRot = Vector3.right;

    //震动幅度系数
    public float VibrationRangePos = 0.1f;
    public float VibrationRangeRot = -1f;

    //震动频率系数
    public float VibrationSpeed = 1f;

	public RS_ArrowShoot()
	{
		;
	}
	// Use this for initialization
	void Awake()
	{

    }

    public override float GetCDTime()
    {
        // Recomputed on each query from the role's current attack cooldown, and the base method
        // then works from this value.
        m_CDTime = m_RoleAttribute.GetAttackCD();
        return base.GetCDTime();
    }

    public override void InitSkillMP(int mp)
    {
        // The mp argument is ignored, so this attack costs nothing.
        m_ExpendMP = 0;
    }
    public override void OnCreateFirePiece(Vector3 pos, Quaternion rot, int pieceID, int targetRoleID)
    {
        //自己进入
        if (m_RoleAttribute.IsMine())
        {
            // Camera shake and sight scaling apply only to the local player's own role; every role
            // still reaches the base call below.
            ShootVibration();
            warGUIFrontSight.Instance.GetSightScale(0.3f);
        }
        base.OnCreateFirePiece(pos, rot, pieceID, targetRoleID);
    }

    /// <summary>
    /// 产生震动
    /// </summary>
    void ShootVibration()
    {
        // Fetched on every shot from whichever camera is main at the time, and that camera must
        // carry a CameraCon component.
        m_CameraCon = Camera.mainCamera.GetComponent<CameraCon>();
        m_CameraCon.CameraVibrationPos(CameraVibrationDirectionPos, VibrationRangePos, VibrationSpeed);
        m_CameraCon.CameraVibrationRot(CameraVibrationDirectionRot, VibrationRangeRot, VibrationSpeed);
    }

    public override void PrintMe()
    {
        print("this is RS_ArrowShoot");
    }
}
