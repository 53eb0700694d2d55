using UnityEngine;

// The PvE trap window: icons of the map's monsters and of the traps on offer.
public class warPveTrapWin : MonoBehaviour
{
	public UISprite[] m_monsterIcons;
	public UISprite[] m_trapIcons;

	public void changIcon(StaticData.MonsterPrefabID[] monsterIDs, StaticData.RoleTraps[] roleTraps)
	{
		SetIcons(m_monsterIcons, monsterIDs);
		SetIcons(m_trapIcons, roleTraps);
	}

	// One icon a value, named after it; the icons left over are hidden.
	static void SetIcons<T>(UISprite[] icons, T[] ids)
	{
		for (int i = 0; i < icons.Length; i++)
		{
			bool used = ids != null && i < ids.Length;
			icons[i].gameObject.SetActive(used);
			if (used)
			{
				icons[i].spriteName = ids[i].ToString();
			}
		}
	}
}
