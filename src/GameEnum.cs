// The game's lobby and guide enums.
namespace GameEnum
{
	// Bits of LobbyUserInfo.guideId: a guide is completed when its bit is set.
	[System.Flags]
	public enum GuideID
	{
		GUIDE_NULL = 0,
		GUIDE_BATTLE_OPERATE = 1,
		GUIDE_AI_OPERATE = 2,
	}

	// Event keys of the lobby's window events.
	public enum ACTIVE
	{
		BACK_RETURN,
		OPEN_MASK_TIP,
		OPEN_MASK_COLLIDER,
	}
}
