namespace Game.Protocol
{
	// Where a skill's piece is released: the role's own position or its shooting point.
	public enum RealsePoint
	{
		LocalZero = 0,
		ShootingPoint = 1,
	}
}
