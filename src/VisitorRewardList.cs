/*
 * Fills the scrolling reward panel with pooled goods rows. Rows are filled in this order: one row
 * for each item entry, then one for money, then one for bound coin. Money and bound coin are added
 * only when their value is non-zero, and the panel is then scrolled back to the start.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using System.Collections.Generic;

public class VisitorRewardList : MonoBehaviour 
{
    [SerializeField]
	private UIDraggablePanel		m_ParentPanel;
	[SerializeField]
	private UISimpleGrid			m_RewardsGrid;
    [SerializeField]
	private GameObject				m_Preb;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    public void InitItemList(List<RewardItemElem> itemList, int money, int bindMCoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        // Reset first, so rewards from an earlier call do not remain.
        m_ItemCache.ResetCache();

        // A null item list is allowed and simply adds no item rows.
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

        // Any non-zero amount, negative included, adds a row.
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

        // Scrolls back to the first reward after the rows change.
        m_ParentPanel.ResetPosition();
    }
}
