/*
 * Scores a single tap: the first press before the operator ends calls OnEnd with CalutRank's
 * result, and Perfect uses this object's own effect array.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class CSuperOsuClickMono : CSuperOsuOpBaseMono
{
    [SerializeField]
    private CSuperOsuEffectBase[] m_OsuPerfectEffectArray;

    public override void ReInitOsuOp(bool bCrazy , float foffset)
    {
        base.ReInitOsuOp(bCrazy , foffset);
    }

    private void OnPress(bool isPressed)
    {
        if( isPressed && !IsEnd )
        {
            OnEnd(CalutRank());
        }
    }

    public override void OnEnd(BeatResultRank nRank)
    {
        base.OnEnd(nRank);
    }

    /// <summary>
    /// Every rank other than Perfect falls back to the base class effects.
    /// </summary>
    protected override  CSuperOsuEffectBase[] GetEffectByRank(BeatResultRank rank)
    {
        if (rank == BeatResultRank.Perfect)
        {
            return m_OsuPerfectEffectArray;
        }
        return base.GetEffectByRank(rank);
    }
}
