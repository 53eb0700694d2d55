// Point-to-point locomotion of a monster; m_CurAnimation is the clip it plays.
public class Locomotion_Point : Locomotion_Base
{
	public string m_CurAnimation = "";

	// A fresh monster stands idle.
	public void InitAnimation()
	{
		m_Moving = false;
		m_CurAnimation = "idle";
	}

	protected override void Update()
	{
		base.Update();
		m_CurAnimation = m_Moving ? "run" : "idle";
	}
}
