/*
 * A skill with no behaviour of its own beyond printing its name.
 */
using UnityEngine;

public class RS_AdhesionArrow : RS_SkillBase
{

	public RS_AdhesionArrow()
	{
		;
	}
	// Use this for initialization
	void Awake()
	{

	}
	public override void PrintMe()
	{
		print("this is RS_AdhesionArrow");
	}
}
