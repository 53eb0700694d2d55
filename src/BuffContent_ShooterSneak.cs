// 弓手潜藏：伤害翻倍
public class BuffContent_ShooterSneak : BuffContent_Base
{
	public BuffContent_ShooterSneak(BuffBase buff) : base(buff)
	{
	}
	public override float GetDamageScale()
	{
		// A fixed factor, the same whatever the buff's state.
		return 2f;
	}
}
