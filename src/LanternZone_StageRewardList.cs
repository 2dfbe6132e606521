using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its user (LanternZone_StageInfo): the rewards a
/// stage gives, its items and money as goods in a grid (items first, money after when it is not
/// zero) and its pieces as one line each of name and count.
/// </summary>
public class LanternZone_StageRewardList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    private UILabel m_LabelPieces;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    public void InitItemList(List<RewardItemElem> itemList, List<LanternPieceRewardInfo> pieceList, int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; itemList != null && i < itemList.Count; ++i)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
        }
        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
        LanternZone_SweepReward.ShowPieces(m_LabelPieces, pieceList);
    }
}
