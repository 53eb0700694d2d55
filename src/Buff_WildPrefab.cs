/*
 * Sets up a strengthening buff on Awake under the Buff_Wild ID.
 */
using UnityEngine;


public class Buff_WildPrefab : BuffBase
{

    public Buff_WildPrefab()
    {

    }

    private void Awake()
    {
        m_BuffID = StaticData.BuffIDs.Buff_Wild;
        m_BuffEffectKind = StaticData.BuffEffectKind.BK_BeStrong;
        // Sets the duration to zero every time, replacing any earlier value.
        m_BuffCDTime = m_BuffCDTimeBase = 0f;
    }
}
