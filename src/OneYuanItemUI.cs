/*
 * Grid cell that shows one reward entry of the one-yuan offer by passing its value or item info to
 * a goods widget, chosen by the entry's type; the refresh, destroy and controller hooks do
 * nothing.
 */
using PrideLor.Client.Logic.OneYuan;
using UnityEngine;

public class OneYuanItemUI : OverlappedItemBase
{
    [SerializeField]
    private GlobUI_GoodsItem mGoodItem = null;

    private OneYuanItemData itemData = null;

    public override void InitItem(object data)
    {
        // Data of another type or a missing widget leaves the cell as it was.
        itemData = data as OneYuanItemData;
        if (itemData != null)
        {
            if (mGoodItem != null)
            {
                switch (itemData.ItemType)
                {
                    case EOneYuanItemType.eMoney:
                        mGoodItem.InitMoney(itemData.GetValue());
                        break;
                    case EOneYuanItemType.eBinCoin:
                        mGoodItem.InitMbindcoin(itemData.GetValue());
                        break;
                    case EOneYuanItemType.eExp:
                        mGoodItem.InitExp(itemData.GetValue());
                        break;
                    case EOneYuanItemType.eItem:
                    // Items and clothes both use the item-info path; types not listed here leave
                    // the widget untouched.
                    case EOneYuanItemType.eCloths:
                        mGoodItem.InitGlobItem(itemData.GetItemInfo());
                        break;
                }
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
