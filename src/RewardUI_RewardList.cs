using UnityEngine;
using PrideLor.Client.Network;
using System.Collections.Generic;

/// <summary>
/// The items of a reward, with its money and bound M coin, one cell each, in that order.
/// </summary>
public class RewardUI_RewardList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_Preb;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    /// <summary>
    /// Only the items; posType says where the row lines up.
    /// </summary>
    public void InitItemList(List<RewardItemElem> itemList, eAttachmentPosType posType)
    {
        InitItemList(itemList, 0, 0);
    }

    public void InitItemList(List<RewardItemElem> itemList, int money, int bindMCoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                }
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
        if (bindMCoin != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMbindcoin(bindMCoin);
            }
        }
        m_ParentPanel.ResetPosition();
    }
}
