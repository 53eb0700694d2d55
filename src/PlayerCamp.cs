// The camps a role can belong to: the players' two sides and the monsters.
public class PlayerCamp
{
	public enum playerCamp
	{
		PC_Null = 0,
		PC_Red = 1,
		PC_Blue = 2,
		PC_Monster = 3,
	}
}
