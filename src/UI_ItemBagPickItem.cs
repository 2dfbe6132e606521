/*
 * List cell for picking an item from the bag, driven by an overlapped grid. The grid hands over an
 * item through InitItem and a controller through SetOverlappedItemCtrl, and RefreshItem redraws
 * from the stored item. A redraw sets the goods icon from the item type, fills the name and
 * validity labels via UIItembase, marks the cell selected when the controller's Fitting reports
 * this item, and prepares a hidden tips panel on one side. Button handlers pass a pick to the
 * controller, show or hide the tips, or confirm a renewal and then open the mall cart with the
 * item's type.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Item;
using UnityEngine;

/// <summary>
///     ItemBagPick Item
/// </summary>
public class UI_ItemBagPickItem : OverlappedItemBase
{
    [SerializeField] private GlobUI_GoodsItem m_Item;
    [SerializeField] private UILabel m_LabelItemName;
    [SerializeField] private UILabel m_LabelValidTime;

    [SerializeField] private GameObject m_Select;

    [SerializeField] private ItemTips_ViewCtrl m_TipsViewCtrl;
    /// <summary>
    /// Set by the grid. IsOn reads its Fitting without a null check, so it must be assigned before
    /// an item with a selection marker is drawn.
    /// </summary>
    private UIItemBagPickGrid_ItemCtrl m_ItemCtrl;

    private CItemBase m_Itembase;

    public CItemBase ItemBase
    {
        get { return m_Itembase; }
    }

    #region Overlapped Item Base

    /// <summary>
    ///     Init Item
    /// </summary>
    /// <param name="data">Item data</param>
    public override void InitItem(object data)
    {
        // An argument that is not a CItemBase becomes null. The icon, labels and tips then keep
        // their previous content.
        m_Itembase = data as CItemBase;
        InitItem(m_Itembase);
    }

    /// <summary>
    ///     Refresh Item
    /// </summary>
    public override void RefreshItem()
    {
        // A refresh is a full redraw: it re-runs initialisation with the stored item.
        RefreshItemState(m_Itembase);
    }

    /// <summary>
    ///     Destroy Item
    /// </summary>
    public override void DestroyItem()
    {
    }

    /// <summary>
    ///     Set Item Ctrl
    /// </summary>
    /// <param name="ctrl">Ctrl.</param>
    /// <param name="grid">Grid.</param>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_ItemCtrl = ctrl as UIItemBagPickGrid_ItemCtrl;
    }

    #endregion

    #region UI

    private void InitItem(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            m_Item.InitGlobItem(itemBase.ItemInfo.m_nType);
        }
        RefreshItemData(itemBase);
    }

    #endregion


    /// <summary>
    ///     判断道具是否处于Fitting状态
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <returns></returns>
    private bool IsOn(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            if (m_ItemCtrl.Fitting.IsCurrentFittingEquip(itemInfo))
                return true;
        }

        return false;
    }

    /// <summary>
    ///     字体格式
    /// </summary>
    protected void Start()
    {
        // Applies the shared font setup to this cell's object hierarchy when it starts.
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    ///     刷新选中状态
    /// </summary>
    private void RefreshItemData(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            UIItembase ddc = new UIItembase(itemBase);
            m_LabelItemName.text = ddc.GetItemName();
            m_LabelValidTime.text = ddc.GetValidTime();
            if (m_Select != null)
            {
                // The selection marker follows whether the controller's Fitting treats this item
                // as its current equipment.
                m_Select.SetActive(IsOn(itemBase.ItemInfo));
            }

            // The tips text is read from m_Itembase rather than from the argument. Both callers
            // pass the stored item, so the two agree.
            RefrshItemTips();
        }
    }

    private void RefreshItemState(CItemBase itemBase)
    {
        InitItem(itemBase);
    }

    #region 按钮点击回调函数

    /// <summary>
    ///     Click Item
    /// </summary>
    private void OnClickItem()
    {
        // Clicks are ignored until both the controller and an item are present.
        if (m_ItemCtrl != null && m_Itembase != null)
        {
            m_ItemCtrl.OnClickItem(m_Itembase);
        }
    }

    /// <summary>
    ///     点击显示Item信息
    /// </summary>
    private void OnClickDetail()
    {
        if (m_TipsViewCtrl != null)
        {
            m_TipsViewCtrl.ShowTips();
        }
    }

    /// <summary>
    ///     点击隐藏Item信息
    /// </summary>
    private void OnClickHideTips()
    {
        if (m_TipsViewCtrl != null)
        {
            m_TipsViewCtrl.HideTips();
        }
    }

    /// <summary>
    ///     点击续费
    /// </summary>
    private void OnClickRenewal()
    {
        if (m_Itembase != null)
        {
            // AddMeToCart is passed as the confirm action and null as the other, so only
            // confirming leads to the cart.
            TipsBoxMgr.ShowYesNoTipsBox(m_Itembase.ItemInfo.m_strIntro,
                                        SystemTips.GetTipsContent("All_Renewal"), AddMeToCart, null);
        }
    }

    /// <summary>
    ///     添加至购物车并跳转
    /// </summary>
    private void AddMeToCart()
    {
        // Opens the mall cart in equipment mode with a one-element list holding this item's type
        // id.
        CartControl.CallMallCart(CartControl.CartType.Equip, new List<uint> {m_Itembase.ItemInfo.m_nType});
    }

    #endregion

    /// <summary>
    ///     刷新Item信息
    /// </summary>
    private void RefrshItemTips()
    {
        string strTips = null;
        // Without an item or its info, the tips are set with null text.
        if (m_Itembase != null && m_Itembase.ItemInfo != null)
        {
            strTips = m_Itembase.ItemInfo.m_strIntro;
        }

        if (m_TipsViewCtrl != null)
        {
            float x = gameObject.transform.localPosition.x;
            // The side depends on the cell's local x position. For example, x = -200 uses the
            // right-hand tips and x = 0 the left-hand tips.
            if (x <= -133.0f)
            {
                m_TipsViewCtrl.SetRightTips(strTips);
            }
            else
            {
                m_TipsViewCtrl.SetLeftTips(strTips);
            }

            // Tips start hidden after every redraw until OnClickDetail shows them.
            m_TipsViewCtrl.HideTips();
        }
        else
        {
            Debug.LogError("ItemBag_Item RefrshItemTips,m_TipsViewCtrl can not be null.");
        }
    }
}
