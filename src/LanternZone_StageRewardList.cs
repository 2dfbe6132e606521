using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The rewards a stage gives, its items and money as the visitor reward list's rows and its pieces
/// as one line each of name and count.
/// </summary>
public class LanternZone_StageRewardList : VisitorRewardList
{
    [SerializeField]
    private UILabel m_LabelPieces;

    public void InitItemList(List<RewardItemElem> itemList, List<LanternPieceRewardInfo> pieceList, int money)
    {
        InitItemList(itemList, money, 0);
        LanternZone_SweepReward.ShowPieces(m_LabelPieces, pieceList);
    }
}
