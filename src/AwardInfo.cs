using UnityEngine;

// One award of an instance: the prop's name and count.
public class AwardInfo : MonoBehaviour
{
	public UILabel propName;
	public UILabel propCount;
	public int m_ItemId;
	public EffectEnum.ParticleSystemType m_EffectType;

	public void SetAwardInfo(int itemId, int count, EffectEnum.ParticleSystemType effectType)
	{
		m_ItemId = itemId;
		m_EffectType = effectType;
		PropItem item = PropItemHelper.GetGamePropItem(itemId);
		propName.text = (null != item) ? item.propName : string.Empty;
		propCount.text = count.ToString();
	}
}
