/*
 * Sets up the archer-sneak buff on Awake with a fixed 30-second duration and one content object
 * attached to it.
 */
using UnityEngine;
/// <summary>
/// 弓手潜藏 buff：伤害翻倍|潜行 
/// </summary>
public class Buff_ShooterSneak : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_ShooterSneak;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_Null;
        // Unlike the buffs that check for zero first, this always overwrites any duration that was
        // set earlier.
        m_BuffCDTime = m_BuffCDTimeBase = 30f;

        // The content is built with a reference to this buff and added to the base class's content
        // list.
        BuffContent_Base cBuffContent = new BuffContent_ShooterSneak(this);
        m_BuffContentList.Add(cBuffContent);
    }


    
}
