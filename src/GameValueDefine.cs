// Game modes, difficulties and PlayerPrefs key parts.
public class GameValueDefine
{
	public enum PVP_PVE
	{
		PVP,
		PVE,
		PVE_FB,
	}

	// EASY, NORMAL and HARD are 0, 1, 2 as in the unlock data's openGameMode keys.
	public enum PVE_DIFFICULTY_MODE
	{
		NONE = -1,
		EASY = 0,
		NORMAL = 1,
		HARD = 2,
	}

	public enum PVP_MODE
	{
		NORMAL,
		ANGER,
	}

	public const string PlayerPrefsDefineUnLockPveMap = "_UnLockPveMap";
	public const string PlayerPrefsDefineUnLockPveMapHardIdx = "_UnLockPveMapHardIdx";
}
