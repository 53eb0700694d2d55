namespace Game.Protocol
{
	// The result of a skill use; RoleSkillControl passes it on as int (10 is its own "disabled").
	public enum SkillReturn
	{
		SR_OK = 0,
		SR_Err = 1,
	}
}
