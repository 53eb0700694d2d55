/*
 * Each Update waits until the Locomotion_Base on the same object is present, enabled and idle,
 * then gives it the next destination, so the path is walked one arrival at a time.
 * SetTargetAndPath resets the point index, so a newly assigned path starts at its first point.
 */
using UnityEngine;

// A monster's brain: it walks its path point by point (PT_Path), then on to the guarded target.
public class MonsterBrain : MonoBehaviour
{
	public enum MonstersBrainID
	{
		MB_FollowAttack = 1,
		MB_HitAndRun,
		MB_BossBrain,
		MB_HealthAndRun,
		MB_HelpSkillAndFollowAttack,
		MB_ExplosionAndFollowAttack,
		MB_AroundAndFollowAttack,
	}

	public MonstersBrainID m_MonsterBrainID;
	public bool m_IsFly = false;
	public Transform m_Target;
	public PathType m_PathType;
	public LinkedPointPathComponent m_Path;
	public Vector3 m_BornPos;
	public float m_ViewRange, m_HelpRange, m_FightRange, m_MaxFollowDis;
	private int m_PointIndex = 0;

	public void SetTargetAndPath(Transform target, PathType pathType, LinkedPointPathComponent path, Vector3 pos)
	{
		m_Target = target;
		m_PathType = pathType;
		m_Path = path;
		m_BornPos = pos;
		m_PointIndex = 0;
	}

	public void SetTheRange(float viewRange, float helpRange, float fightRange, float maxFollowDis)
	{
		m_ViewRange = viewRange;
		m_HelpRange = helpRange;
		m_FightRange = fightRange;
		m_MaxFollowDis = maxFollowDis;
	}

	protected void Update()
	{
		Locomotion_Base loco = GetComponent<Locomotion_Base>();
		// A missing or disabled locomotion leaves the brain idle, and a moving one is never
		// redirected mid-way.
		if (!loco || !loco.enabled || !loco.IsArrived())
			return;
		// The index passes each point as it is issued. On the scene's two-point path, the first
		// two idle moments send W1 and W2, and every later one sends the target's current
		// position, so a moving target is chased again after each arrival. Without PT_Path only
		// the target is used.
		if (m_PathType == PathType.PT_Path && m_Path && m_PointIndex < m_Path.m_Points.Length)
			loco.MoveTo(m_Path.m_Points[m_PointIndex++].position);
		else if (m_Target)
			loco.MoveTo(m_Target.position);
	}
}
