/*
 * Sets up the infinite-thew buff on Awake by attaching one content object tied to this buff and
 * then filling in a default duration.
 */
using UnityEngine;
/// <summary>
/// 10s内无限Thew技能
/// </summary>
public class Buff_ThewInfinite : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_ThewInfinite;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_Null;

        BuffContent_Base cBuffContent = new BuffContent_ThewInfinite(this);
        m_BuffContentList.Add(cBuffContent);

        // Only a zero duration becomes 10 seconds, the window named in the summary.
        if (0 == m_BuffCDTime)  //防止在unity编辑器中出错
        {
            m_BuffCDTime = m_BuffCDTimeBase = 10f;
        }
    }	

}
