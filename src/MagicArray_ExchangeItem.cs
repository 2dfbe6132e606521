/*
 * Shows one exchange offer in a pooled drag-panel row: the cost in the exchange currency, the
 * reward item, and an exchange button. The button is enabled only when the player holds enough of
 * MagicArrayData.m_nExchangeItemID. MagicArray_ExchangeUnit fills the row through InitExchaneItem,
 * passing the control it should report to, and OnHideItem clears it for reuse. A click first
 * checks HasOnlyAndPermanent and then shows a confirmation built from the cost. On yes, the row
 * asks the control to exchange the stored index.
 */
using UnityEngine;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;
using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;

public class MagicArray_ExchangeItem : DragpanelItem {

    [SerializeField]
    private GlobUI_GoodsItem m_ExchangeItem;
    [SerializeField]
    private UIImageButton m_BtnExchange;
    [SerializeField]
    private UILabel m_LabelPoint;

    private MagicArray_ExchangeControl m_Control;
    /// <summary>
    /// Server slot index sent with the exchange request; reset to 0 when the row is cleared.
    /// </summary>
    public ushort m_nExchangeIndex;

    private MagicArrayExchangeInfo m_ExchangeInfo;

    public override void OnHideItem()
    {
        ClearExchangeItem();
    }

    /// <summary>
    /// Init 
    /// </summary>
    public void InitExchaneItem(MagicArrayExchangeInfo info, MagicArray_ExchangeControl control)
    {
        m_ExchangeInfo = info;
        m_Control = control;

        m_nExchangeIndex = info.m_nIndex;

        m_LabelPoint.text = info.m_nLwCoinCount.ToString();

        // The reward view is switched on only for a nonzero item ID; otherwise it keeps the hidden
        // state that ClearExchangeItem leaves on a reused row.
        if (info.m_ExchangeItem != null && info.m_ExchangeItem.m_nItemID != 0)
        {
            m_ExchangeItem.gameObject.SetActive(true);
            m_ExchangeItem.InitGlobItem(info.m_ExchangeItem.m_nItemID, info.m_ExchangeItem.m_nCount, info.m_ExchangeItem.m_nMatune);
        }

        if (m_BtnExchange != null)
        {
            // Counts all held units of the exchange currency, or 0 without a main player. Example:
            // a cost of 30 with 25 held disables the button, while 30 held enables it.
            uint itemCount = 0;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null)
            {
                itemCount = player.RoleItem.GetAllItemTotalCount(MagicArrayData.m_nExchangeItemID);
            }

            // Button can be clicked when player has enough point.            
            if (info.m_nLwCoinCount > itemCount)
            {
                m_BtnExchange.isEnabled = false;
            }
            else
            {
                m_BtnExchange.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Returns the row to an empty, disabled state so a recycled row shows nothing of its previous
    /// offer.
    /// </summary>
    private void ClearExchangeItem()
    {
        m_ExchangeItem.gameObject.SetActive(false);
        m_BtnExchange.isEnabled = false;

        m_ExchangeInfo = null;
        m_LabelPoint.text = string.Empty;

        m_nExchangeIndex = 0;
    }

    void OnClickExchangeBtn()
    {
        if (m_ExchangeInfo != null)
        {
            if (HasOnlyAndPermanent())
            {
                string tipsCont = SystemTips.GetTipsContent("MagicExchange_hasOnlyAndPermanent");
                TipsBoxMgr.ShowOKTipsBox(tipsCont);
            }
            else
            {
                // This list only feeds the confirmation text: one entry of the exchange currency
                // at the offer's cost, cast to ushort.
                List<RewardItemElem> rewards = new List<RewardItemElem>();

                RewardItemElem rewardItem = new RewardItemElem();
                rewardItem.m_nItemID = MagicArrayData.m_nExchangeItemID;
                rewardItem.m_nCount = (ushort)m_ExchangeInfo.m_nLwCoinCount;
                rewards.Add(rewardItem);

                string tipsCont = GlobalFunc.GetExchangeTips(rewards, 0, 0, 0);
                // Yes calls RequestExchangeitem; the result arrives in the control's
                // OnGetExchangeItemRes.
                TipsBoxMgr.ShowYesNoTipsBox(tipsCont, RequestExchangeitem);
            }
        }
        else
        {
            Debug.LogError("MagicArray_ExchangeItem m_ExchangeInfo can not be null.");
        }
    }

    /// <summary>
    /// True only when the reward is equipment and the player already has an item of the same type
    /// whose m_nMatune is -1; the exchange is then refused locally with a tip.
    /// </summary>
    private bool HasOnlyAndPermanent()
    {
        bool hasOP = false;

        // If get equipment only and permanent, cann't exchange.
        if (m_ExchangeInfo != null && m_ExchangeInfo.m_ExchangeItem != null)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(m_ExchangeInfo.m_ExchangeItem.m_nItemID);
            if (itemInfo != null)
            {
                if (itemInfo.IsEquip())
                {
                    CItemBase playerItem = CommonLogic.GetItemByType(itemInfo.m_nType);
                    if (playerItem != null)
                    {
                        if (playerItem.m_nMatune == -1)
                        {
                            hasOP = true;
                        }
                    }
                }
            }
        }

        return hasOP;
    }

    /// <summary>
    /// Uses the control saved in InitExchaneItem; nothing is sent if none was given.
    /// </summary>
    private void RequestExchangeitem()
    {
        if (m_Control != null)
        {
            m_Control.RequestExchangeItem(m_nExchangeIndex);
        }
    }
}
