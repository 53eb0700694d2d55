/*
 * Checks buffs on the two-role scene that SkillTests builds. The tests cover a skill hit that
 * applies a timed slow, the expiry times of buffs added and then re-added, which effect kinds
 * change move speed, damage or MP cost, and buffs that double damage or make skills free. The
 * constructor builds a fresh scene for every test. Add puts a buff on the foe with the role as its
 * caster, and Engine.Run moves game time forward.
 */
using System.Linq;
using UnityEngine;
using StaticData;
using Xunit;

// The buffs skill hits put on a role, carried for their time, with their effects and contents.
public class BuffTests
{
	SkillTests s = new SkillTests();
	BuffControl buffs;

	public BuffTests()
	{
		s.Scene();
		buffs = s.foe.m_BuffControl;
	}
	/// <summary>
	/// Every buff added through this helper goes on the foe and names s.role as its caster.
	/// </summary>
	void Add(BuffIDs id, float time) { buffs.AddBuff(id, time, s.role, null); }

	[Fact]
	public void AHitPutsTheSkillsSlowingBuffOnTheTargetForItsTime()
	{
		RS_StrongArrowsShot shot = s.role.gameObject.AddComponent<RS_StrongArrowsShot>();
		// buffcdTime sets how long the slow lasts, so the checks at 1.9 s and 2.1 s fall on either
		// side of its end.
		shot.buffcdTime = 2;
		CharacterOperateDriving drive = s.foe.GetComponent<CharacterOperateDriving>();
		s.Init();
		s.ctrl.AccountSkillHit(shot, s.foe, 10, 0, 0, 0, 0);
		Assert.True(buffs.HasBuff(BuffIDs.Buff_StrongArrowsShot));
		Engine.Run(1.9f);
		// While the slow holds, move speed is 1.5. That is half of the 3 measured once it has worn
		// off.
		Assert.Equal(1.5f, drive.GetCurMoveSpd());
		Engine.Run(0.2f);
		Assert.False(buffs.HasBuff(BuffIDs.Buff_StrongArrowsShot));
		Assert.Equal(3, drive.GetCurMoveSpd());
	}

	[Fact]
	public void BuffTime_AClassDefaultWinsOverTheGivenTime_ReAddingRestartsItWithoutASecondCopy()
	{
		// The 1 s passed here does not decide ShockWave's end. ShockWave is still present at 3.6 s
		// and gone by 5.1 s, so its time comes from the buff class.
		Add(BuffIDs.Buff_ShockWave, 1);
		Add(BuffIDs.Buff_Noise, 2);
		Engine.Run(1.5f);
		// Re-adding Noise at 1.5 s restarts its 2 s, so it now ends at 3.5 s: still present at 3.4
		// s and gone at 3.6 s. The component count stays at 2, so no second copy is made.
		Add(BuffIDs.Buff_Noise, 2);
		Assert.Equal(2, s.foe.GetComponents<BuffBase>().Length);
		Engine.Run(1.9f);
		Assert.True(buffs.HasBuff(BuffIDs.Buff_Noise) && buffs.HasBuff(BuffIDs.Buff_ShockWave));
		Engine.Run(0.2f);
		Assert.False(buffs.HasBuff(BuffIDs.Buff_Noise));
		Assert.True(buffs.HasBuff(BuffIDs.Buff_ShockWave));
		Engine.Run(1.5f);
		Assert.False(buffs.HasBuff(BuffIDs.Buff_ShockWave));
		Assert.Empty(s.foe.GetComponents<BuffBase>());
	}

	[Fact]
	public void EffectKinds_OnlyReduceSpeedSlows_WildIsWildPrefab_AndShieldWallDoesNothing()
	{
		Add(BuffIDs.Buff_Wild, 1);
		Add(BuffIDs.Buff_ShieldWall, 1);
		Add(BuffIDs.Buff_Cobweb, 1);
		// Buff_Wild puts a Buff_WildPrefab component on the foe, and that component carries the
		// BK_BeStrong kind.
		Assert.Equal(BuffEffectKind.BK_BeStrong, s.foe.GetComponent<Buff_WildPrefab>().m_BuffEffectKind);
		Assert.Equal(1, buffs.GetMoveSpeedScale());
		Assert.Equal(1, buffs.GetDamageScale());
		Assert.False(buffs.IsMPFree());
		// Of the buffs added in this test, only TrapSlow changes the move-speed scale, from 1 to
		// 0.5.
		Add(BuffIDs.Buff_TrapSlow, 1);
		Assert.Equal(0.5f, buffs.GetMoveSpeedScale());
	}

	[Fact]
	public void Contents_ShooterSneakDoublesTheBearersDamage_ThewInfiniteMakesItsSkillsFreeFor10s()
	{
		BuffControl mine = s.role.m_BuffControl;
		s.Init();
		// Both buffs in this test go on the role itself with a time of 0. ShooterSneak is still
		// held after 10.1 s.
		mine.AddBuff(BuffIDs.Buff_ShooterSneak, 0, s.role, null);
		s.ctrl.AccountSkillHit(s.arrow, s.foe, 10, 0, 0, 0, 0);
		Assert.Equal(80, s.foe.HPCur);
		mine.AddBuff(BuffIDs.Buff_ThewInfinite, 0, s.role, null);
		s.role.MPCur = 0;
		// The skill runs with MP at 0 because of ThewInfinite: it applies Buff_PowerUp and MP
		// stays 0. After 10.1 s IsMPFree is false again.
		s.ctrl.UseSkill_C(RoleSkills.RS_BonusDamage);
		Assert.True(mine.HasBuff(BuffIDs.Buff_PowerUp));
		Assert.Equal(0, s.role.MPCur);
		Engine.Run(10.1f);
		Assert.False(mine.IsMPFree());
		Assert.Equal(StaticData.BuffIDs.Buff_ShooterSneak, s.role.GetComponent<Buff_ShooterSneak>().m_BuffID);
		// ShooterSneak outlives ThewInfinite's 10 s and still keeps the damage scale at 2.
		Assert.Equal(2, mine.GetDamageScale());
	}
}
