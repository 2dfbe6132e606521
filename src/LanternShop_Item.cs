/*
 * Shows one exchangeable entry in a page of the lantern shop list. InitExchaneItem fills it from a
 * LanternShopItemInfo, keeps that info and the owning LanternShop_Control, and sets the lock,
 * "already got" and "can exchange" indicators. OnHideItem calls ClearExchangeItem to put every
 * flag and child object back to the state InitExchaneItem starts from, so an instance can be
 * filled again with new data. The private click and check handlers read the stored info and
 * m_bIsActive, so they only act after a successful init. Checking an active item shrinks its info
 * panel and shows the exchange button, which sends the stored info to the control.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using static PrideLor.Client.Data.StaticData;

public class LanternShop_Item : DragpanelItem
{
    #region unit info res

    [UnityEngine.SerializeField]
    private GlobUI_GoodsItem m_ExchangeItem;//goods info

    [UnityEngine.SerializeField]
    private UISprite m_SpriteTag;//can exchange tag

    [UnityEngine.SerializeField]
    private UICheckboxExtern m_CheckBox;//radio group button

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_GoItemInfo;//item info info

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_GoBtnExchange;//exchange btn go

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_GoAlreadyGet;//already got item

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_GoCountInfo;//info of task count

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_IsLocked;

    [UnityEngine.SerializeField]
    private UILabel m_LockLabel;

    [UnityEngine.SerializeField]
    private ItemTips_ViewCtrl m_TipsViewCtrl;

    [UnityEngine.SerializeField]
    private UnityEngine.Transform m_TransBtnExchange;

    [UnityEngine.SerializeField]
    private UnityEngine.Transform m_GuideDock;

    [UnityEngine.SerializeField]
    private DragablePanelItemShow m_ItemShow;

    [UnityEngine.SerializeField]
    private DragablePanelItemShow m_ItemShowExchange;

    [UnityEngine.SerializeField]
    private UnityEngine.Transform[] m_GuideDockTLBR; //the trans pos target for guide finger

    private LanternShop_Control m_Control;
    /// <summary>
    /// Set by InitExchaneItem and cleared to null by ClearExchangeItem; the exchange and preview
    /// handlers send this to the control.
    /// </summary>
    private LanternShopItemInfo m_ExchangeInfo;
    private bool m_bAlreadyGet;
    /// <summary>
    /// True only when the item's lock zone was found and activated; while false, OnCheckItem and
    /// OnClickItem do nothing.
    /// </summary>
    public bool m_bIsActive;

    #endregion

    #region internal
    /// <summary>
    /// Exposed so LanternShop_Unit can attach guide steps to this item's exchange button, its item
    /// dock and its dock corners.
    /// </summary>
    public UnityEngine.Transform TransBtnExchange { get { return m_TransBtnExchange; } }
    public UnityEngine.Transform TransItem { get { return m_GuideDock; } }
    public UnityEngine.Transform[] GuideDockTLBR { get { return m_GuideDockTLBR; } }

    public override void OnHideItem()
    {
        // Resets the item so the next InitExchaneItem starts from the default layout.
        ClearExchangeItem();
    }

    /// <summary>
    /// A null itemInfo returns with nothing changed, so the item keeps whatever state it had.
    /// showRightTips chooses which side the description tips are set on.
    /// </summary>
    public void InitExchaneItem(LanternShopItemInfo itemInfo, LanternShop_Control control,bool showRightTips)
    {
        if (itemInfo != null)
        {
            m_Control = control;
            m_ExchangeInfo = itemInfo;
            m_bAlreadyGet = itemInfo.m_nAlreadyHave;

            // Puts every item under the same control transform into one radio group, so checking
            // one item unchecks the others.
            m_CheckBox.radioButtonRoot = control.transform;

            // Starts collapsed: the exchange button only appears once the item is checked.
            m_GoBtnExchange.SetActive(false);
            m_GoItemInfo.SetActive(true);

            //lock check
            LanternInstanceZoneBriefInfo zone = LanternData.GetZoneBriefInfoByIndex(itemInfo.m_LockZone);
            // When no zone matches m_LockZone, neither m_bIsActive nor the lock overlay is
            // changed; after ClearExchangeItem this leaves the item inactive with the overlay as
            // it was.
            if (zone != null)
            {
                if (zone.m_HasActivated)
                {
                    m_bIsActive = true;
                    m_IsLocked.SetActive(false);
                }
                else
                {
                    m_bIsActive = false;
                    m_IsLocked.SetActive(true);
                    // The tip gets two arguments: an empty string first and the zone index as text
                    // second.
                    string tip = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(
                                "Mall_LanternItemLock", new string[] { string.Empty, itemInfo.m_LockZone.ToString() });
                    m_LockLabel.text = tip;
                }
            }

            //icon of exchange target item
            if (itemInfo.m_ExchangeItem != null && itemInfo.m_ExchangeItem.m_nItemID != 0)
            {
                m_ExchangeItem.gameObject.SetActive(true);
                //initialize render texture
                m_ExchangeItem.InitGlobItem(itemInfo.m_ExchangeItem.m_nItemID, itemInfo.m_ExchangeItem.m_nCount, itemInfo.m_ExchangeItem.m_nMatune);
            }

            if (itemInfo.m_nAlreadyHave)
            {
                // An owned item hides the lock overlay even when its zone is not activated, but
                // m_bIsActive stays false, so it still cannot be checked or previewed.
                m_IsLocked.SetActive(false);
                m_GoAlreadyGet.SetActive(true);
                m_GoCountInfo.SetActive(false);
                m_SpriteTag.gameObject.SetActive(false);
            }
            else
            {
                m_GoAlreadyGet.SetActive(false);
                m_GoCountInfo.SetActive(true);

                // The "can exchange" tag appears only for items not yet owned that LanternShopData
                // reports as exchangeable.
                bool bCanExchange = LanternShopData.CheckCanExchange(itemInfo);
                if (bCanExchange)
                {
                    m_SpriteTag.gameObject.SetActive(true);
                }
                else
                {
                    m_SpriteTag.gameObject.SetActive(false);
                }
            }

            RefrshItemTips(itemInfo, showRightTips);

        }
    }

    public void InitDragPanel(UnityEngine.Transform dockTL, UnityEngine.Transform dockBR)
    {
        // Each drag-show component is optional; those not assigned in the inspector are skipped.
        if (m_ItemShow != null)
        {
            m_ItemShow.InitItem(dockTL, dockBR);
        }

        if (m_ItemShowExchange != null)
        {
            m_ItemShowExchange.InitItem(dockTL, dockBR);
        }
    }

    private void ClearExchangeItem()
    {
        // Mirrors InitExchaneItem's defaults. Detaching radioButtonRoot and clearing the checked
        // state stops a reused item from staying in the old group or starting out checked.
        m_bAlreadyGet = false;
        m_bIsActive = false;
        m_ExchangeInfo = null;
        m_ExchangeItem.gameObject.SetActive(false);

        m_CheckBox.radioButtonRoot = null;
        m_CheckBox.CheckedInstantly = false;

        m_GoItemInfo.SetActive(true);
        // Undoes the near-zero scale that OnCheckItem sets when the item is checked.
        m_GoItemInfo.transform.localScale = UnityEngine.Vector3.one;
        m_GoBtnExchange.SetActive(false);
        m_GoAlreadyGet.SetActive(false);
        m_GoCountInfo.SetActive(true);
        m_SpriteTag.gameObject.SetActive(false);
    }

    #endregion

    #region button actions
    private void OnClickExchangeBtn()
    {
        // Marks the MallExchange guide step as done before the request, matching the button
        // LanternShop_Unit attached to that step.
        m_Control.CurLanternMallGuide.FinishedGuide(LanternGuideSmallStep.MallExchange);
        m_Control.RequestExchangeItem(m_ExchangeInfo);
    }

    private void OnClickItem()
    {
        // Preview needs a prior init and an active zone; otherwise the click does nothing.
        if (m_Control != null && m_ExchangeInfo != null
            && m_ExchangeInfo.m_ExchangeItem != null && m_bIsActive)
        {
            m_Control.RequestPreviewEquip(m_ExchangeInfo.m_ExchangeItem.m_nItemID);
        }
    }

    private void OnCheckItem(bool isCheck)
    {
        // Items in an inactive zone ignore check changes, so they never expand.
        if (m_bIsActive)
        {
            if (isCheck)
            {
                m_Control.CurLanternMallGuide.FinishedGuide(LanternGuideSmallStep.MallFistItem);
                // Scaling to 0.001 hides the info panel while keeping it active, and
                // ClearExchangeItem or an uncheck brings it back to full size. For example,
                // checking an active, owned item shrinks the info, hides the "already got" mark
                // and shows the exchange button; unchecking reverses all three.
                m_GoItemInfo.transform.localScale = new UnityEngine.Vector3(0.001f, 0.001f, 1.0f);
            }
            else
            {
                m_GoItemInfo.transform.localScale = UnityEngine.Vector3.one;
            }

            if (m_bAlreadyGet)
            {
                m_GoAlreadyGet.SetActive(!isCheck);
            }

            m_GoBtnExchange.SetActive(isCheck);
        }
    }

    private void OnClickDetail()
    {
        m_TipsViewCtrl.ShowTips();
    }

    private void OnClickHideTips()
    {
        m_TipsViewCtrl.HideTips();
    }

    private void RefrshItemTips(LanternShopItemInfo mallGood, bool showRightTips)
    {
        // Stays null when there is no reward item or ItemDataMgr has no entry for its ID, and null
        // is passed on to the tips view as is.
        string strTips = null;
        if (mallGood != null && mallGood.m_ExchangeItem != null)
        {
            uint itemID = mallGood.m_ExchangeItem.m_nItemID;
            CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
            if (itemInfo != null)
            {
                strTips = itemInfo.m_strIntro;
            }
        }

        if (showRightTips)
        {
            m_TipsViewCtrl.SetRightTips(strTips);
        }
        else
        {
            m_TipsViewCtrl.SetLeftTips(strTips);
        }
    }
    #endregion
    #region guide

    private bool TryFinishGuide(LanternMallGuideStep step, UnityEngine.Transform trans)
    {
        if (m_Control != null && m_Control.CurLanternMallGuide != null)
        {
        }

        return true;
    }

    #endregion
    
}
