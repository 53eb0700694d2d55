// What a buff does to its bearer while it lasts; BuffControl asks each content of each buff.
public class BuffContent_Base
{
	public BuffBase m_Buff;

	public BuffContent_Base(BuffBase buff)
	{
		m_Buff = buff;
	}
	public virtual float GetDamageScale()
	{
		return 1f;
	}
	public virtual bool IsMPFree()
	{
		return false;
	}
}
