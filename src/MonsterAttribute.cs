using UnityEngine;
using Protocol;

// A monster's role: its kind, its life from level and difficulty, and its death and destroy events.
public class MonsterAttribute : RoleAttributeBase
{
	public delegate void DoMonsterDead(MonsterAttribute monster);
	public delegate void DoMonsterDestroy(MonsterAttribute monster);
	public event DoMonsterDead OnDoMonsterDead;
	public event DoMonsterDestroy OnDoMonsterDestroy;

	public StaticData.MonsterPrefabID m_MonsterPrefabID;
	public float monsterTypeReduceHp = 1;//冲过守护点时扣的守护血量
	public int m_Level = 1;
	public int m_DropId;
	public bool m_Crossed = false;//冲过了守护点, 不算被杀
	private float m_BaseHP = 100;
	private float m_HPPerLv = 0;

	// The kind's values from the monster table.
	public void InitMonsterPrefab()
	{
		MonsterItem item = MonsterInfoHelper.GetMonsterItem(m_MonsterPrefabID);
		if (item != null)
		{
			m_BaseHP = item.hp;
			m_HPPerLv = item.hpPerLv;
			m_MoveSpeed = item.moveSpeed;
			monsterTypeReduceHp = item.reduceHp;
		}
	}

	// Example: 100 HP, 20 a level, level 3 on NORMAL (x1.2) gives 168.
	public void InitMonsterAttribute(int level, int dropId, int difficultyMode)
	{
		m_Level = level;
		m_DropId = dropId;
		float upgrade = MonsterSpawnTF.GetDifficultyModeUpgrade(((GameValueDefine.PVE_DIFFICULTY_MODE)difficultyMode).ToString());
		m_HPMax = (m_BaseHP + m_HPPerLv * (level - 1)) * upgrade;
		HPCur = m_HPMax;
	}

	// The monster got through to the guarded target: it is spent there.
	public void OnCrossTargetPosition()
	{
		m_Crossed = true;
		Invoke("OnCrossSpent", 0f);
	}

	// Spent on the next frame, once the guard has paid for the crossing.
	void OnCrossSpent()
	{
		OnHurtHP(HPCur, null, StaticData.SkillHitAttribute.SHA_Nature, true, false);
	}

	protected override void OnDead(RoleAttributeBase killer)
	{
		base.OnDead(killer);
		if (OnDoMonsterDead != null)
			OnDoMonsterDead(this);
		Destroy(gameObject);
	}

	protected override void OnDestroy()
	{
		if (OnDoMonsterDestroy != null)
			OnDoMonsterDestroy(this);
		base.OnDestroy();
	}
}
