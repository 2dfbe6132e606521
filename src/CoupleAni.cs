using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Couple;

/// <summary>
/// The couple's paired actions for one of the two players. The boy's list and the girl's list come
/// from the same table entries in the same order, so index i of the one plays with index i of the
/// other.
/// </summary>
public class CoupleAni
{
    public List<string> GetListCoupleAni(bool isMainBoy, bool isBoy, PlayerBase player, PlayerBase couplePlayer)
    {
        List<string> aniList = new List<string>();
        List<CoupleAnimationInfo> infoList = StaticData.CoupleAnimationMgr.CoupleAnimationList;
        for (int i = 0; i < infoList.Count; i++)
        {
            aniList.Add(isBoy ? infoList[i].m_BoyAniName : infoList[i].m_GirlAniName);
        }
        return aniList;
    }
}
