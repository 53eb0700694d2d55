using UnityEngine;

// The guard HP bar of the tower-defence panel.
public class DefendSchedule : MonoBehaviour
{
	public int m_GuardHP;
	public int m_BloodScale;
	public int m_AllHP;

	public void SetGuardHPProgress(int guardHP, int bloodScale, int allHP)
	{
		m_GuardHP = guardHP;
		m_BloodScale = bloodScale;
		m_AllHP = allHP;
		Debug.Log("GuardHPProgress " + guardHP + "/" + allHP);
	}
}
