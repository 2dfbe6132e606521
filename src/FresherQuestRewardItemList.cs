/*
 * Fills a newcomer quest's reward grid from a list of reward groups. Each group adds one pooled
 * goods view per reward item, then one money view and one bound-money view when those amounts are
 * positive. Every view from a VipAward group is flagged as a VIP reward. Null groups and null
 * items are logged and skipped, and the scroll panel is pinned to its start afterward.
 */
using UnityEngine;
using PrideLor.Client.Network;
using System.Collections.Generic;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Data.MiShu;

public class FresherQuestRewardItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private UISimpleGrid m_SelfGrid;

    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    /// <summary>
    /// 显示物品信息
    /// </summary>
    /// <param name="rewardItemAndMoneys"></param>
    public void ShowItemList(List<RewardItemAndMoney> rewardItemAndMoneys)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_SelfGrid);
        }
        // The cache is created once and reset on every call before any view is occupied.
        m_ItemCache.ResetCache();
        for (int i = 0, imax = rewardItemAndMoneys.Count; i < imax; i++)
        {
            RewardItemAndMoney rewardItemAndMoney = rewardItemAndMoneys[i];
            if (rewardItemAndMoney != null)
            {
                bool vipReward = false;
                // The VIP flag belongs to the whole group, so every item, money and bound-money
                // view from that group gets it.
                if (rewardItemAndMoney.m_nRewardType == (int)QuestItemAwardType.VipAward)
                {
                    vipReward = true;
                }
                List<RewardItemElem> rewardItems = rewardItemAndMoney.m_ListRewardItems;
                for (int j = 0, jmax = rewardItems.Count; j < jmax; j++)
                {
                    RewardItemElem rewardItem = rewardItems[j];
                    if (rewardItem != null)
                    {
                        // If the cache returns no view, that reward is skipped without a log.
                        GlobUI_GoodsItem fresherQuestRewardItem = m_ItemCache.OccupyItem();
                        if (fresherQuestRewardItem != null)
                        {
                            fresherQuestRewardItem.InitGlobItem(rewardItem.m_nItemID, rewardItem.m_nCount, rewardItem.m_nMatune);
                            fresherQuestRewardItem.IsVipReward = vipReward;
                            fresherQuestRewardItem.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        Debug.LogError("FresherQuestRewardItemList ShowItemList failed.RewardItemElem can not be null.");
                    }
                }

                // A group with two items, m_nMoney 500 and m_nBindMoney 0 yields three views: two
                // items and one money view. Zero or negative amounts add no view.
                int money = rewardItemAndMoney.m_nMoney;
                int diamond = rewardItemAndMoney.m_nBindMoney;
                if (money > 0)
                {
                    GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                    if (item != null)
                    {
                        item.InitMoney(money);
                        item.IsVipReward = vipReward;
                        item.gameObject.SetActive(true);
                    }
                }
                if (diamond > 0)
                {
                    GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                    if (item != null)
                    {
                        item.InitMbindcoin(diamond);
                        item.IsVipReward = vipReward;
                        item.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                Debug.LogError("FresherQuestRewardItemList ShowItemList failed.RewardItemAndMoney can not be null.");
            }
        }

        m_DraggablePanel.DisableSpring();
        m_DraggablePanel.RestrictWithinBounds(true);
        m_DraggablePanel.ResetPosition();
    }
}
