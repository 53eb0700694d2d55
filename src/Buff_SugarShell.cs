/*
 * Gives the sugar-shell buff its ID on Awake with no effect kind and leaves the duration as it
 * was.
 */
using UnityEngine;
/// <summary>
/// 糖衣炮弹 防御力降低 
/// </summary>
public class Buff_SugarShell : BuffBase
{
    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_SugarShell;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_Null;
    }	
    
}
