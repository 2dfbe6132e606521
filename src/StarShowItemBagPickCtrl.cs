/*
 * Sets the item-bag picker's title from the StarShow_ItemBagPick tip, filling in the data passed
 * as a string.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class StarShowItemBagPickCtrl : ItemBagPickOtherBase
{
    [SerializeField]
    private UILabel m_LblTitle;

    public override void OnShow(object data)
    {
        if (null != m_LblTitle)
        {
            m_LblTitle.text = SystemTips.GetTipsContent("StarShow_ItemBagPick", null, data as string);
        }
    }
}
