using UnityEngine;

// The battle records sent to the game's log service; here they go to the log.
public class LogData
{
	public static void LogBattleBegin(string battleType, string battleClassify, string battleSubClassify, string battleValue, string battleExtra)
	{
		Debug.Log("LogBattleBegin\t" + battleType + "\t" + battleClassify + "\t" + battleSubClassify + "\t" + battleValue + "\t" + battleExtra);
	}

	public static void LogBattleFailed(string battleType, string battleClassify, string battleSubClassify, string battleValue, string battleExtra, string failReason)
	{
		Debug.Log("LogBattleFailed\t" + battleType + "\t" + battleClassify + "\t" + battleSubClassify + "\t" + battleValue + "\t" + battleExtra + "\t" + failReason);
	}
}
