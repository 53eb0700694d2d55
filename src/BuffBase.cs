using UnityEngine;
using System.Collections.Generic;
using StaticData;

// A buff on its bearer (a component BuffControl adds). A Buff_* class sets the id, effect kind,
// default time (m_BuffCDTimeBase, 0 for none) and contents in its Awake; m_BuffCDTime is the time left.
public class BuffBase : MonoBehaviour
{
	public BuffIDs m_BuffID;
	public BuffEffectKind m_BuffEffectKind = BuffEffectKind.BK_Null;
	public float m_BuffCDTime = 0f;
	public float m_BuffCDTimeBase = 0f;
	public List<BuffContent_Base> m_BuffContentList = new List<BuffContent_Base>();
}
