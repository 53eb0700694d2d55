using UnityEngine;

// The main camera's control: a shot shakes it (position and rotation, each swinging back smaller every
// frame by its speed until it rests where it was).
public class CameraCon : MonoBehaviour
{
	public float fieldOfViewDamping = 0f;//视野变化的阻尼
	private Vector3 m_PosShake, m_RotShake;
	private Vector3 m_PosApplied, m_RotApplied;
	private float m_PosSpeed, m_RotSpeed;

	public void CameraVibrationPos(Vector3 dir, float range, float speed)
	{
		m_PosShake = dir * range;
		m_PosSpeed = Mathf.Clamp01(speed);
	}
	public void CameraVibrationRot(Vector3 dir, float range, float speed)
	{
		m_RotShake = dir * range;
		m_RotSpeed = Mathf.Clamp01(speed);
	}
	void LateUpdate()
	{
		transform.localPosition += m_PosShake - m_PosApplied;
		transform.localRotation = transform.localRotation * Quaternion.Inverse(Quaternion.Euler(m_RotApplied)) * Quaternion.Euler(m_RotShake);
		m_PosApplied = m_PosShake;
		m_RotApplied = m_RotShake;
		m_PosShake = Swing(m_PosShake, m_PosSpeed);
		m_RotShake = Swing(m_RotShake, m_RotSpeed);
	}
	static Vector3 Swing(Vector3 shake, float speed)
	{
		shake = shake * (speed - 1f);
		return shake.magnitude < 0.001f ? Vector3.zero : shake;
	}
}
