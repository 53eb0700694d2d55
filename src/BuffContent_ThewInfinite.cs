// 无限Thew：技能不消耗MP
public class BuffContent_ThewInfinite : BuffContent_Base
{
	public BuffContent_ThewInfinite(BuffBase buff) : base(buff)
	{
	}
	public override bool IsMPFree()
	{
		// Fixed true, whatever the buff's state or the role's MP.
		return true;
	}
}
