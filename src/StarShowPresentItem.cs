/*
 * One row in the gift grid. InitItem draws the ItemBriefInfo and sets its checkbox from the
 * controller given to SetOverlappedItemCtrl, and checkbox changes go back to that controller by
 * item ID.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class StarShowPresentItem : OverlappedItemBase
{
    [SerializeField]
    private GlobUI_GoodsItem m_Item;

    [SerializeField]
    private UICheckbox m_Checkbox;

    private StarShowPresentCtrl m_Ctrl;
    private ItemBriefInfo m_ItemInfo;
    //----------------方法定义-----------------
    public override void InitItem(object data)
    {
        m_ItemInfo = data as ItemBriefInfo;
        uint itemID = 0;
        if (m_ItemInfo != null)
        {
            itemID = m_ItemInfo.ItemID;
            m_Item.InitGlobItem(itemID, m_ItemInfo.Count, m_ItemInfo.Matune);
        }

        if (m_Checkbox != null)
        {
            // SetOverlappedItemCtrl must have run first; without item data the ID stays 0, so the
            // state of ID 0 is shown.
            m_Checkbox.isChecked = m_Ctrl.IsChecked(itemID);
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
        m_Ctrl = ctrl as StarShowPresentCtrl;
    }
    //---------------事件响应-------------------
    private void OnCheckItem(bool isCheck)
    {
        if (m_Ctrl != null && m_ItemInfo != null)
        {
            m_Ctrl.OnCheckItem(m_ItemInfo.ItemID, isCheck);
        }
    }

    private void OnClick()
    {
        if (m_Item != null)
        {
            // DontRequireReceiver means no error is raised when the goods item has no OnClickEvent
            // handler.
            m_Item.SendMessage("OnClickEvent", SendMessageOptions.DontRequireReceiver);
        }
    }
}
