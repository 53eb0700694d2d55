/*
 * Shows or hides an arrow and, while shown, turns it each frame toward a target transform or else
 * a fixed point; each ShowArrow overload clears the other target, so only one drives Update.
 */
using UnityEngine;

public class CharacterArrowTip : MonoBehaviour
{
	Transform m_TTrans;
	Vector3 m_Tpos = new Vector3(0,0,0);
	void Awake()
	{
		// Starts hidden until a ShowArrow call passes true.
		gameObject.SetActive( false );
	}

	public void ShowArrow(bool show)
	{
		gameObject.SetActive(show);
		if(show == false)
		{
			m_Tpos = Vector3.zero;
			m_TTrans = null;
		}
	}

	public void ShowArrow(bool show , Vector3 tpos )
	{
		gameObject.SetActive(show);
		if(show == true)
		{
			m_Tpos = tpos;
		}
		else
		{
			m_Tpos = Vector3.zero;
		}		
		m_TTrans = null;
	}
	public void ShowArrow(bool show , Transform tTrans )
	{
		gameObject.SetActive(show);
		if(show == true )
		{
			m_TTrans = tTrans;
		}
		else
		{
			m_TTrans = null;
		}
		m_Tpos = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_TTrans != null)
		{
			// Using the arrow's own height keeps the turn level, around the vertical axis only.
			gameObject.transform.LookAt(new Vector3(m_TTrans.position.x, transform.position.y, m_TTrans.position.z));
		}
		else if(m_Tpos != Vector3.zero)
		{
			gameObject.transform.LookAt(new Vector3(m_Tpos.x, transform.position.y, m_Tpos.z));
		}
	}
}
