namespace Game.Protocol
{
	// Raised by RoleSkillControl.OnRoleUseSkillEnd when a skill's use ends.
	public delegate void UseSkillEndEvent(RS_SkillBase skill);
}
