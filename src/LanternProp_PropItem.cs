/*
 * Shows one help prop in the lantern prop list with the player's owned count and intro text. Its
 * checkbox selects or deselects the prop on the shared control, and the buy button opens the mall
 * cart for this item ID.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;

public class LanternProp_PropItem : DragpanelItem
{
    [SerializeField] private GlobUI_GoodsItem m_Item;
    [SerializeField] private UICheckboxExtern m_CheckBox;
    [SerializeField] private UILabel m_ItemTips;

    private uint m_ItemId;
    private uint m_ItemCount = 0;
    private LanternPropUI_Control m_Control;

    public void SetPropInfo(uint itemid, LanternPropUI_Control control)
    {
        this.m_Control = control;

        if (m_CheckBox.isChecked)
        {
            m_CheckBox.CheckedInstantly = false;
        }

        CItemInfo itemInfo = ItemDataMgr.GetByID(itemid);
        PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        // If the item data or the player's items are missing, the row keeps its previous ID, count
        // and text.
        if (itemInfo != null && player != null && player.RoleItem != null)
        {
            m_ItemCount = player.RoleItem.GetAllItemTotalCount(itemid);
            m_Item.InitGlobItem(itemid, (ushort)m_ItemCount, 0);
            m_ItemTips.text = itemInfo.m_strIntro;
            m_ItemId = itemid;
            // The checkbox is enabled only when the player owns at least one, so a count of 0
            // leaves only buying.
            if (m_ItemCount > 0)
            {
                m_CheckBox.enabled = true;
            }
            else
            {
                m_CheckBox.enabled = false;
            }
        }
    }

    private void OnClickBuyBtn()
    {
        CartControl.CallMallCart(CartControl.CartType.CartType_Lantern, new List<uint>() { m_ItemId });
    }

    private void OnChooseProp(bool choosed)
    {
        if(this.m_Control != null)
        {
            if (choosed)
            {
                // A selection is passed on only while the stored count is above 0, whereas
                // unchecking is always passed on.
                if(m_ItemCount > 0)
                {
                    this.m_Control.UsePropItem(this.m_ItemId);
                }
            }
            else
            {
                this.m_Control.DisUsePropItem(this.m_ItemId);
            }
        }
    }
}
