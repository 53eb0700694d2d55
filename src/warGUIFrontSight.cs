using UnityEngine;

// The front sight (crosshair): a shot widens it by a scale, and it shrinks back over time.
public class warGUIFrontSight : MonoBehaviour
{
	public static warGUIFrontSight Instance;
	private float m_SightScale = 0f;

	void Awake()
	{
		Instance = this;
	}
	public void GetSightScale(float scale)
	{
		m_SightScale = scale;
		transform.localScale = Vector3.one * (1f + m_SightScale);
	}
	void Update()
	{
		if (m_SightScale > 0f)
		{
			m_SightScale = Mathf.Max(0f, m_SightScale - Time.deltaTime);
			transform.localScale = Vector3.one * (1f + m_SightScale);
		}
	}
}
