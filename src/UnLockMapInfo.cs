using System.Collections.Generic;

// A map the user has unlocked: the opened difficulties ("0" easy, "1" normal, "2" hard) with the stars
// won on each (-1 while not yet completed, as PveModelInfo reads it).
public class UnLockMapInfo
{
	public Dictionary<string, float> openGameMode = new Dictionary<string, float>();
}
