/*
 * Shows one row of an invite-return reward list: a title line with the row's 1-based position and
 * required return count, then a grid of goods cells taken from a pooled cache. Init activates the
 * row, recycles all cells, fills them currency first and then items, and records the row's height.
 * FirstLineOffset and ItemHeight let a parent lay out rows after Init has run. Hide empties the
 * cache and deactivates the row.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// 回归活动-邀请回归礼包展示控件
/// </summary>
public class ActivitUI_OldUserShareRewardItem : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_GridReward;
    [SerializeField]
    private GameObject m_PrefabRewardItem;
    [SerializeField]
    private GameObject m_BtnGroup;
    [SerializeField]
    private UILabel m_labelLineTitle;
    [SerializeField]
    private Vector3 m_ShiftOffset;// 摆放物品的位置偏移

    /// <summary>
    /// Created on the first Init and reused afterwards, so repeated Init calls recycle the same
    /// cells instead of building new ones.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> m_GoodsItemCached;
    private float m_nItemHeight;
    [SerializeField]
    private float m_LineTitleHeight = 24.0f;

    /// <summary>
    /// Distance from the row's top to the centre of its first grid line: the title height plus half
    /// a cell. With the default 24 and a 100-high cell this gives 74. Without a grid only the title
    /// height is returned.
    /// </summary>
    public float FirstLineOffset
    {
        get
        {
            float offset = m_LineTitleHeight;
            if (m_GridReward != null)
            {
                offset += m_GridReward.CellHeight / 2.0f;
            }
            return offset;
        }
    }

    /// <summary>
    /// Set by Init; reads 0 before the first Init.
    /// </summary>
    public float ItemHeight
    {
        get
        {
            return m_nItemHeight;
        }
    }

    /// <summary>
    /// index is 0-based and shown to the player as index + 1. A null shareRewardItem still
    /// activates the row and clears its cells, leaving a height of zero.
    /// </summary>
    public void Init(int index, OldUserInviteShareReward shareRewardItem)
    {
        this.gameObject.SetActive(true);
        if (m_GoodsItemCached == null)
        {
            m_GoodsItemCached = new DragpanelItemCache<GlobUI_GoodsItem>(m_PrefabRewardItem, m_GridReward, m_ShiftOffset);
        }

        // Returns every cell to the pool so cells from the previous reward do not stay on screen.
        m_GoodsItemCached.ResetCache();

        if (shareRewardItem != null)
        {
            UIUtils.LabelShow(m_labelLineTitle, "Activity_OldUserInvite_Tip", new object[] { index + 1, shareRewardItem.m_nReturnCount });
            RewardItemWithCurrency rewardInfo = shareRewardItem.m_RewardItemWithCurrency;
            if (rewardInfo != null)
            {
                GlobUI_GoodsItem tmpItem = null;
                // The currency cell is shown only for a positive amount, and it always takes the
                // first slot ahead of the item cells.
                if (rewardInfo.CurrencyValue > 0)
                {
                    tmpItem = m_GoodsItemCached.OccupyItem();
                    tmpItem.InitGlobItem((ItemNumerical_Type)rewardInfo.CurrencyType, rewardInfo.CurrencyValue);
                }

                for (int i = 0; i < rewardInfo.m_listRewardItems.Count; i++)
                {
                    if (rewardInfo.m_listRewardItems[i] != null)
                    {
                        tmpItem = m_GoodsItemCached.OccupyItem();
                        tmpItem.InitGlobItem(rewardInfo.m_listRewardItems[i]);
                    }
                }
            }
        }

        // Line count is the count divided by perLine, rounded up. For 6 items at 3 per line
        // this gives 2 lines.
        m_nItemHeight = ((m_GoodsItemCached.ItemList.Count + m_GridReward.MaxPerLine - 1) / m_GridReward.MaxPerLine) * m_GridReward.CellHeight;
        UIUtils.SetActive(m_BtnGroup, true);
    }

    /// <summary>
    /// Safe to call before Init, because the cache may still be null then.
    /// </summary>
    public void Hide()
    {
        if (m_GoodsItemCached != null)
        {
            m_GoodsItemCached.ResetCache();
        }
        this.gameObject.SetActive(false);
    }
}
