using UnityEngine;
using System.Collections.Generic;
using StaticData;

// The buffs a role carries (RoleAttributeBase.m_BuffControl). Each is a component of the Buff_* class
// named by its id ("Buff_Wild" is Buff_WildPrefab; an id with no class is a plain BuffBase), kept one
// a id, and removed when its time runs out.
public class BuffControl : MonoBehaviour
{
	private List<BuffBase> m_BuffList = new List<BuffBase>();

	public void AddBuff(BuffIDs id, float time, RoleAttributeBase caster, object[] args)
	{
		BuffBase buff = GetBuff(id);
		if (buff == null)
		{
			System.Type type = System.Type.GetType(id.ToString()) ?? System.Type.GetType(id + "Prefab");
			buff = gameObject.AddComponent(type ?? typeof(BuffBase)) as BuffBase;
			buff.m_BuffID = id;
			m_BuffList.Add(buff);
		}
		// A buff with its own time lasts that long; one without lasts the time given. Adding it again
		// starts its time anew.
		buff.m_BuffCDTime = buff.m_BuffCDTimeBase > 0f ? buff.m_BuffCDTimeBase : time;
	}
	BuffBase GetBuff(BuffIDs id)
	{
		foreach (BuffBase buff in m_BuffList)
		{
			if (buff.m_BuffID == id)
			{
				return buff;
			}
		}
		return null;
	}
	public bool HasBuff(BuffIDs id)
	{
		return GetBuff(id) != null;
	}
	public float GetMoveSpeedScale()
	{
		foreach (BuffBase buff in m_BuffList)
		{
			if (buff.m_BuffEffectKind == BuffEffectKind.BK_ReduceSpeed)
			{
				return 0.5f;
			}
		}
		return 1f;
	}
	public float GetDamageScale()
	{
		float scale = 1f;
		foreach (BuffBase buff in m_BuffList)
		{
			foreach (BuffContent_Base content in buff.m_BuffContentList)
			{
				scale *= content.GetDamageScale();
			}
		}
		return scale;
	}
	public bool IsMPFree()
	{
		foreach (BuffBase buff in m_BuffList)
		{
			foreach (BuffContent_Base content in buff.m_BuffContentList)
			{
				if (content.IsMPFree())
				{
					return true;
				}
			}
		}
		return false;
	}
	void Update()
	{
		for (int i = m_BuffList.Count - 1; i >= 0; i--)
		{
			BuffBase buff = m_BuffList[i];
			buff.m_BuffCDTime -= Time.deltaTime;
			if (buff.m_BuffCDTime <= 0f)
			{
				m_BuffList.RemoveAt(i);
				Destroy(buff);
			}
		}
	}
}
