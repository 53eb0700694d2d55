// The game's static ids: skills, buffs, hit kinds, roles, traps and monster prefabs.
namespace StaticData
{
	// Names equal the RS_* component classes (RoleSkillControl.GetSkillConMP looks them up by name).
	public enum RoleSkills
	{
		RS_Null = 0,
		RS_AdhesionArrow,
		RS_ArrowShoot,
		RS_ArtilleryShell,
		RS_AstrictChain,
		RS_BeautLife,
		RS_BlowArrowStrike,
		RS_BonusDamage,
		RS_BoostJump,
		RS_BurningRays,
		RS_CatClaw,
		RS_ChainFrost,
		RS_Chakra,
		RS_CobwebShell,
		RS_CrackDown,
		RS_CripplingShot,
		RS_CrystalArrow,
		RS_EnergyChange,
		RS_StrongArrowsShot,
		RS_StrongCleave,
	}

	public enum BuffIDs
	{
		Buff_Null = 0,
		Buff_AbsorbHurt,
		Buff_ArmorBroken,
		Buff_AstrictChain,
		Buff_BlowArrowStrike,
		Buff_ChangeAS,
		Buff_ChangeMoveSpd,
		Buff_Cobweb,
		Buff_CrackDown,
		Buff_LimitImpact,
		Buff_Noise,
		Buff_PowerUp,
		Buff_ShieldWall,
		Buff_ShockWave,
		Buff_ShooterSneak,
		Buff_SoulFighten,
		Buff_StrongArrowsShot,
		Buff_SugarShell,
		Buff_ThewInfinite,
		Buff_TrapSlow,
		Buff_Wild,
		Buff_WingRound,
	}

	public enum BuffEffectKind
	{
		BK_Null = 0,
		BK_ReduceSpeed,
		BK_BeStrong,
	}

	public enum SkillHitAttribute
	{
		SHA_Null = 0,
		SHA_Physics,
		SHA_Nature,
	}

	public enum SkillTargetKind
	{
		STK_Null = 0,
		STK_Target,
		STK_Rotation,
		STK_Place,
	}

	public enum SkillHitKind
	{
		SHK_Self = 0,
		SHK_Target,
		SHK_Land,
	}

	// Passed to SpawnPlayerInGroup.SelectRace as int.
	public enum RoleAct
	{
		AnyOne = 0,
		CannonMan = 1,
	}

	public enum RoleTraps
	{
		RT_Null = 0,
		RT_Sting = 1,
	}

	// Monster kinds; MonsterAttribute.m_MonsterPrefabID and the monster table's ids.
	public enum MonsterPrefabID
	{
		MA_Null = 0,
		MA_Warrior = 1,
		MA_Archer = 2,
		MA_Archer_Fly = 3,
	}
}
