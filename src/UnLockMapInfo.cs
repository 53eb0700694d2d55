using System.Collections.Generic;

// A map the user has unlocked: the opened difficulties ("0" easy, "1" normal, "2" hard) with the stars
// won on each (0 when opened but not yet won).
public class UnLockMapInfo
{
	public Dictionary<string, float> openGameMode = new Dictionary<string, float>();
}
