/*
 * Turns one day's FresherRewardInfo into two grids of single-reward cells, one for normal rewards
 * and one for VIP rewards. InitItem stores the info and rebuilds. Refresh splits every reward
 * group into separate item, money and bound-money entries through AddItem. AddItem drops empty
 * entries and files each remaining one into the normal or VIP list, and then both grids are
 * refreshed.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Activity;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

public class FresherRewardItemList2 : OverlappedItemBase
{
    [SerializeField]
    OverlappedGrid mOverLapped;
    
    [SerializeField]
    OverlappedGrid mOverLappedVip;
    
    List<RewardItemOrMoney> normalList = new List<RewardItemOrMoney>();
    List<RewardItemOrMoney> vipList = new List<RewardItemOrMoney>();
    
    public FresherRewardInfo CurRewardInfo
    {
        get;
        private set;
    }
    
    public override void InitItem(object data)
    {
        CurRewardInfo = data as FresherRewardInfo;
        Refresh();
    }

    public override void RefreshItem()
    {
    }

    public override void DestroyItem()
    {
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }
    
    void Refresh()
    {
        // Returns before the lists are cleared, so the grids keep whatever they showed last.
        if (AllActivityData.m_FresherRewardDataInfo == null)
        {
            Debug.Log("Init Fresher Reward Item List Error: info is null");
            return;
        }

        // Cleared on every rebuild, so re-initialising a reused cell does not append duplicates.
        normalList.Clear();
        vipList.Clear();

        if (CurRewardInfo != null)
        {
            for (int i = 0; i < CurRewardInfo.m_ListReward.Count; ++i)
            {
                RewardItemAndMoney tempRewardItem = CurRewardInfo.m_ListReward[i];
                // A whole group is either VIP or normal, decided by whether its reward type equals
                // VipAward.
                bool isVipReward = tempRewardItem.m_nRewardType == (int)PrideLor.Client.Data.MiShu.QuestItemAwardType.VipAward;
                for (int j = 0; j < tempRewardItem.m_ListRewardItems.Count; ++j)
                {
                    AddItem(0, 0, tempRewardItem.m_ListRewardItems[j], isVipReward);
                }

                // Money and bound money become their own cells after the items. For example, a
                // group with two items, money 100 and bound money 0 yields three cells, because
                // AddItem skips the zero.
                AddItem(tempRewardItem.m_nMoney, 0, null, isVipReward);
                AddItem(0, tempRewardItem.m_nBindMoney, null, isVipReward);
            }
        }

        mOverLapped.RefreshGrid(normalList, null);
        mOverLappedVip.RefreshGrid(vipList, null);
    }
    
    void AddItem(int money, int bindMCoin, RewardItemElem subItem, bool isVipReward)
    {
        RewardItemOrMoney itemOrMoney = new RewardItemOrMoney();
        bool canAdd = false;
        // Only one field is set even if several values are positive; the callers above pass one
        // kind at a time.
        if (money > 0)
        {
            canAdd = true;
            itemOrMoney.m_nMoney = money;
        }
        else if (bindMCoin > 0)
        {
            canAdd = true;
            itemOrMoney.m_nBindMCoin = bindMCoin;
        }
        else if (subItem != null)
        {
            canAdd = true;
            itemOrMoney.m_RewardItem = subItem;
        }

        if (canAdd == true)
        {
            if (isVipReward == true)
            {
                vipList.Add(itemOrMoney);
            }
            else
            {
                normalList.Add(itemOrMoney);
            }
        }
    }
}
