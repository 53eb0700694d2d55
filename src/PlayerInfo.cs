/// <summary>
/// A player's role: its state in the tower-defence game.
/// </summary>
public class PlayerInfo : RoleInfo
{
	public bool CanChangeShortCut = true;
	public float CrystalCur;
	public bool m_PlayerStateSettingTrap = false;//正在放置陷阱
	public int QTime;
}
