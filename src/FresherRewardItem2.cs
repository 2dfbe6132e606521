/*
 * Fills one grid cell's goods widget from a RewardItemOrMoney, showing money, bound coin or an
 * item.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Common;

public class FresherRewardItem2 : OverlappedItemBase
{
    [SerializeField]
    GlobUI_GoodsItem mGoodItem;
    
    RewardItemOrMoney itemData;

    public override void InitItem(object data)
    {
        // Data of any other type becomes null, and the cell is left untouched.
        itemData = data as RewardItemOrMoney;

        if (itemData != null && mGoodItem != null)
        {
            // Checks run money first, then bound coin, then item, so only the first kind present
            // is shown; entries built by FresherRewardItemList2.AddItem carry just one of them.
            if (itemData.m_nMoney > 0)
            {
                mGoodItem.InitMoney(itemData.m_nMoney);
            }
            else if (itemData.m_nBindMCoin > 0)
            {
                mGoodItem.InitMbindcoin(itemData.m_nBindMCoin);
            }
            else if (itemData.m_RewardItem != null)
            {
                mGoodItem.InitGlobItem(itemData.m_RewardItem);
            }
        }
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
}
