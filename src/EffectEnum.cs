// Kinds of UI particle effects.
public class EffectEnum
{
	public enum ParticleSystemType
	{
		Award_Prop,
	}
}
