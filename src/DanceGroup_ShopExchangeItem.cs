/*
 * Fills one pooled cell of the dance group shop exchange list. InitExchaneItem binds an exchange
 * record and the owning window, shows the goods icon and switches between the "already obtained"
 * view and the count view. It also sets a tag that marks whether the item can be exchanged now.
 * Checking the cell shrinks the item info and reveals the exchange button, which sends the stored
 * record back to the window. OnHideItem resets every widget so the cell can be reused for another
 * record.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;


/// <summary>
/// 舞团商店页面兑换道具格子
/// </summary>
public class DanceGroup_ShopExchangeItem : DragpanelItem
{
    #region Inspector

    [SerializeField]
    GlobUI_GoodsItem m_ExchangeItem;
    [SerializeField]
    UISprite m_SpriteTag;
    [SerializeField]
    UICheckboxExtern m_CheckBox;

    [SerializeField]
    GameObject m_GoItemInfo;
    [SerializeField]
    GameObject m_GoBtnExchange;

    [SerializeField]
    GameObject m_GoAlreadyGet;
    [SerializeField]
    GameObject m_GoCountInfo;

    [SerializeField]
    UISprite m_SprIconTag;

    #endregion

    DanceGroup_ShopExchangeWnd m_Control;
    DanceGroupShopExchangeInfo m_ExchangeInfo;

    /// <summary>
    /// Copied from the record's AlreadyHave; it blocks OnCheckItem from revealing the exchange
    /// button.
    /// </summary>
    bool m_bAlreadyGet = false;

    #region override DragpanelItem

    public override void OnHideItem()
    {
        ClearExchangeItem();
    }

    #endregion

    /// <summary>
    /// 设置兑换物品信息
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <param name="control"></param>
    public void InitExchaneItem(DanceGroupShopExchangeInfo itemInfo, DanceGroup_ShopExchangeWnd control)
    {
        m_Control = control;
        m_ExchangeInfo = itemInfo;
        m_bAlreadyGet = itemInfo.AlreadyHave;

        // Ties the checkbox's radio root to the owning window's transform; ClearExchangeItem sets
        // it back to null.
        m_CheckBox.radioButtonRoot = control.transform;

        m_GoBtnExchange.SetActive(false);
        m_GoItemInfo.SetActive(true);

        // Records with no item or item ID 0 leave the goods icon in whatever state it has, which
        // is hidden after ClearExchangeItem.
        if(null != itemInfo.m_ExchangeItem
            && itemInfo.m_ExchangeItem.m_nItemID != 0)
        {
            m_ExchangeItem.gameObject.SetActive(true);
            m_ExchangeItem.InitGlobItem(itemInfo.m_ExchangeItem.m_nItemID, 
                itemInfo.m_ExchangeItem.m_nCount, 
                itemInfo.m_ExchangeItem.m_nMatune);
        }

        if(m_bAlreadyGet)
        {
            m_GoAlreadyGet.SetActive(true);
            m_GoCountInfo.SetActive(false);
            m_SpriteTag.gameObject.SetActive(false);
        }
        else
        {
            m_GoAlreadyGet.SetActive(false);
            m_GoCountInfo.SetActive(true);

            // The tag shows only when DanceGroupShopData.CheckCanExchange accepts the record.
            bool bCanExchange = DanceGroupShopData.CheckCanExchange(itemInfo);
            m_SpriteTag.gameObject.SetActive(bCanExchange);
        }

        ShowIconTag(itemInfo);
    }

    /// <summary>
    /// Restores the default look: info at full scale and visible, button hidden, count shown, tags
    /// off and the checkbox unchecked, so a reused cell carries nothing over from its last record.
    /// </summary>
    void ClearExchangeItem()
    {
        m_bAlreadyGet = false;
        m_ExchangeInfo = null;

        m_ExchangeItem.gameObject.SetActive(false);

        m_CheckBox.radioButtonRoot = null;
        m_CheckBox.CheckedInstantly = false;

        m_GoItemInfo.SetActive(true);
        m_GoItemInfo.transform.localScale = Vector3.one;
        m_GoBtnExchange.SetActive(false);

        m_GoAlreadyGet.SetActive(false);
        m_GoCountInfo.SetActive(true);

        m_SpriteTag.gameObject.SetActive(false);
    }

    void OnClickExchangeBtn()
    {
        if (null != m_Control)
        {
            m_Control.RequestExchangeItem(m_ExchangeInfo);
        }
    }

    void OnClickItem()
    {
        if (null != m_Control)
        {         
            // The preview request always goes through when a window is bound, and the "already
            // exchanged" tip is shown in addition for obtained items.
            m_Control.RequestPreviewEquip(m_ExchangeInfo.m_ExchangeItem.m_nItemID);
        }

        if (m_bAlreadyGet)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_ShopHasExchanged"), null);
        }
    }

    void OnCheckItem(bool isCheck)
    {
        if (!m_bAlreadyGet)
        {
            if (isCheck)
            {
                // The info is scaled to 0.001 instead of being deactivated, so it stays active but
                // effectively invisible while the exchange button takes its place.
                m_GoItemInfo.transform.localScale = new Vector3(0.001f, 0.001f, 1.0f);
            }
            else
            {
                m_GoItemInfo.transform.localScale = Vector3.one;
            }


            m_GoBtnExchange.SetActive(isCheck);
        }
    }

    void ShowIconTag(DanceGroupShopExchangeInfo itemInfo)
    {
        // The icon shows only for limited records for which the window returns a non-empty tag
        // sprite name.
        string strIcon = null;
        if (null != m_Control && null != itemInfo && itemInfo.IsLimit)
        {
            strIcon = m_Control.GetLimitTag(itemInfo.LimitType);
        }

        if (string.IsNullOrEmpty(strIcon))
        {
            UIUtils.SetActive(m_SprIconTag, false);
        }
        else
        {
            UIUtils.SpriteShow(m_SprIconTag, strIcon);
            UIUtils.SetActive(m_SprIconTag, true);
        }
    }
}
