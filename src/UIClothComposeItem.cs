/*
 * Shows one exchange entry in the compose grid and relays clicks and drags to the
 * UIClothComposeGrid that owns it. InitItem keeps the entry, and RefreshItem sets the icon and the
 * owned, rare and exchangeable markers, then shows the item face. Clicking an entry not yet owned
 * swaps to its button face. Both buttons swap back before acting: detail forwards a click to the
 * goods item, and exchange passes the entry to the grid.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using UnityEngine;
/// <summary> OverlappedItem，和衣柜兑换Grid页面交互 </summary>
public class UIClothComposeItem : OverlappedItemBase
{
    [SerializeField]
    private GlobUI_GoodsItem m_GlobItem;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private GlobUI_GoodsItem m_Item;
    [SerializeField]
    private GameObject m_GoBtns;
    [SerializeField]
    private GameObject m_GoItem;
    [SerializeField]
    private GameObject m_GoLock;
    [SerializeField]
    private GameObject m_GoRare;
    [SerializeField]
    private UISprite m_SpriteTag;
    [SerializeField]
    private GameObject m_GoAlreadyGet;
    [SerializeField]
    private GameObject m_GoCountInfo;
    private UIClothComposeGrid m_Ctrl;
    private CMysteriousShopConfig m_Info;
    public override void InitItem(object data)
    {
        // Data of another type leaves m_Info null, and RefreshItem then changes nothing.
        m_Info = data as CMysteriousShopConfig;

        RefreshItem();
    }

    public override void RefreshItem()
    {
        if (m_Info != null)
        {
            if(m_Item != null)
            {
                m_Item.InitGlobItem(m_Info.m_ExchangeItem);
            }
            UIUtils.SetActive(m_GoLock, false);
            UIUtils.SetActive(m_GoAlreadyGet, m_Info.AlreadyHave);
            UIUtils.SetActive(m_GoCountInfo, !m_Info.AlreadyHave);
            UIUtils.SetActive(m_GoRare, m_Info.m_IsRare);
            // The tag shows only for entries not owned that ClothDecomposeData reports as
            // exchangeable.
            UIUtils.SetActive(m_SpriteTag, !m_Info.AlreadyHave && ClothDecomposeData.CheckCanExchange(m_Info));
            ShowItem(true);
        }
    }
    private void OnCheckItem(bool isChecked)
    {
        // Only an uncheck acts, returning to the item face; a check changes nothing here.
        if (!isChecked)
        {
            ShowItem(!isChecked);
        }
    }
    private void ShowItem(bool isShow)
    {
        // The buttons and the item face are always shown opposite each other.
        UIUtils.SetActive(m_GoBtns, !isShow);
        UIUtils.SetActive(m_GoItem, isShow);
    }
    public override void DestroyItem()
    {

    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // A controller of another type leaves m_Ctrl null, which turns off click preview, drag and
        // exchange forwarding.
        m_Ctrl = ctrl as UIClothComposeGrid;
        if (m_CheckBox != null && grid != null)
        {
            // Rooting the radio group at the grid makes the checkboxes of all items in the grid
            // act as one group.
            m_CheckBox.radioButtonRoot = grid.transform;
        }
    }

    private void OnClick()
    {
        if (m_Info != null)
        {
            if (!m_Info.AlreadyHave)
            {
                ShowItem(false);
            }
            // Preview runs for owned entries too; for them only the face swap is skipped.
            if(m_Ctrl != null)
            {
                CItemInfo item = ItemDataMgr.GetByID(m_Info.ExchangeItemId);
                m_Ctrl.RequestPreviewEquip(item);
            }
        }
    }
    private void OnDrag()
    {
        if(m_Ctrl != null)
        {
            m_Ctrl.OnDragItem();
        }
    }
    private void OnClickDetail()
    {
        ShowItem(true);
        if(m_Item != null)
        {
            // SendMessage calls OnClickEvent by name on the goods item's GameObject.
            m_Item.SendMessage("OnClickEvent");
        }
    }
    private void OnClickExchangeBtn()
    {
        if(m_Ctrl != null)
        {
            ShowItem(true);
            m_Ctrl.OnExchangeIntm(m_Info);
        }
    }
}
