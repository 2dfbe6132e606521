/*
 * Lets the player pick one of four VIP card items and either use an owned card or buy one from the
 * mall. The selected card is shown in a label, and the other three fill a dropdown of pooled
 * VIPUI_CardItem entries that call OnChangeItem when picked. Confirming sends a use-item message
 * if the card is in the bag. Otherwise the price comes from loaded mall data or from a mall query
 * answered in OnGetVipGoodsResult, and a yes/no box leads through PayOff to either a recharge
 * prompt or a buy request. Three network handlers registered in Start show the result boxes.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Common;

public class VIPUI_BuyCard : NetMonoBehaviour
{
    [SerializeField]
    private VIPUI_Control m_UIVIPCtrl;

    [SerializeField]
    private UIDraggablePanel m_DropdownPanel;
    [SerializeField]
    private UISimpleGrid m_DropdownGrid;
    [SerializeField]
    private GameObject m_VIPCardItemPrefab;

    [SerializeField]
    private UILabel m_lblShowText;
    [SerializeField]
    private UILabel m_lblTitleText;

    [SerializeField]
    private PlayMakerFSM m_FSMCard;

    /// <summary>
    /// Index into m_listCardID of the selected card, not a position in the dropdown.
    /// </summary>
    private int m_nSelectIndex = 0;
    private List<uint> m_listCardID = new List<uint>();
    private bool m_bInited = false;
    /// <summary>
    /// Set once a success box has been shown or a buy request sent, so OnUpdateVIPInfo shows no
    /// second box; ShowUI clears it on every show and hide.
    /// </summary>
    private bool m_bIsBuyVip = false;

    private List<VIPUI_CardItem> m_listCardItem = new List<VIPUI_CardItem>();

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyVipRes, OnGetBuyVipResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT, OnGetVipGoodsResult);
        GlobalFunc.SetFont(this.gameObject);
    }

    public void ShowUI(bool bShow)
    {
        // The object is activated before InitWnd so the refresh runs on an active panel; hiding
        // also collapses the card list through OnHideUI.
        this.gameObject.SetActive(bShow);
        if (bShow)
        {
            InitWnd();
        }
        else
        {
            OnHideUI();
        }
        m_bIsBuyVip = false;
    }

    private void InitWnd()
    {
        if (!m_bInited)
        {
            // The card list is filled only on the first show, and its order defines the index
            // values used by m_nSelectIndex and by each dropdown entry.
            m_listCardID.Add(31005);
            m_listCardID.Add(31006);
            m_listCardID.Add(31007);
            m_listCardID.Add(31008);
            m_bInited = true;
        }

        RefreshTitleLabel();
        RefreshCardItem();
    }

    private void RefreshTitleLabel()
    {
        CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
        if (vipInfo != null)
        {
            if (vipInfo.m_nLevel > 0)
            {
                // A level above zero selects the renewal title, otherwise the new-purchase title;
                // this title text is also inserted into the later purchase and result messages.
                m_lblTitleText.text = SystemTips.GetTipsContent("VIP_BuyVIP_Renewal");
            }
            else
            {
                m_lblTitleText.text = SystemTips.GetTipsContent("VIP_BuyVIP_New");
            }
        }
        else
        {
            Debug.LogError("VIPInfo can not be null,please check it.");
        }
    }

    private void RefreshCardItem()
    {
        CItemInfo itemInfo = ItemDataMgr.GetByID(m_listCardID[m_nSelectIndex]);
        if (itemInfo != null)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if((player != null) && (player.RoleItem != null))
            {
                uint itemCount = player.RoleItem.GetAllItemTotalCount(m_listCardID[m_nSelectIndex]);
                // The tip's first argument slot is passed empty, and the item name and owned count
                // fill the next two.
                m_lblShowText.text = SystemTips.GetTipsContent("VIP_CardItemInfo"
                                                    , new string[] { string.Empty
                                                    , itemInfo.m_strName, itemCount.ToString() });
            }
            else
            {
                Debug.LogError("MainPlayer or RoleItem can not be null, please check it.");
            }
        }
        else
        {
            Debug.LogError("Can not find item, itemId: " + m_listCardID[m_nSelectIndex].ToString());
        }

        // nCount counts dropdown slots while i walks the card list, skipping the selected card.
        // Example: with index 1 selected, slots 0, 1 and 2 show the cards at indices 0, 2 and 3.
        int nCount = 0;
        for (int i = 0; i < m_listCardID.Count; i++)
        {
            if (i == m_nSelectIndex)
            {
                continue;
            }
            VIPUI_CardItem card = CreateVIPCardItem(nCount);
            if (card != null)
            {
                card.SetItemInfo(i, m_listCardID[i], this);
            }
            else
            {
                Debug.LogError("Can not create a vip card item.");
            }
            nCount++;
        }
        // Pool entries are reused by slot, so three entries are created on the first refresh and
        // only relabelled afterwards.
        m_DropdownPanel.ResetPosition();
    }

    private VIPUI_CardItem CreateVIPCardItem(int nIndex)
    {
        if (nIndex < 0)
        {
            return null;
        }

        // Returns the pooled entry for a slot that already exists; otherwise a new one is
        // instantiated and added to both the grid and the pool.
        if (nIndex < m_listCardItem.Count )
        {
            return m_listCardItem[nIndex];
        }

        VIPUI_CardItem card = null;
        GameObject obj = Instantiate(m_VIPCardItemPrefab, m_VIPCardItemPrefab.transform.position
                                                    , m_VIPCardItemPrefab.transform.rotation) as GameObject;
        if (obj != null)
        {
            card = obj.GetComponent<VIPUI_CardItem>();
            if (card != null)
            {
                m_DropdownGrid.AddItemToGrid(obj);
                m_listCardItem.Add(card);
                GlobalFunc.SetFont(obj);
            }
            else
            {
                // A prefab copy without VIPUI_CardItem is destroyed and null is returned, which
                // RefreshCardItem logs.
                Destroy(obj);
            }
        }
        return card;
    }

    private void OnConfirmClick(GameObject obj)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("VIPUI_BuyCard OnConfirmClick, PlayerBase can ont be null.");
            return;
        }

        // An owned card is used directly, one at a time; NeedBuyVip is reached only when the bag
        // holds none of the selected type.
        CItemBase item = player.RoleItem.GetItemByType(m_listCardID[m_nSelectIndex]);
        if (item != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_UseMutipleItem()
            {
                nColumn = item.m_nColumn,
                nIndex = item.m_nIndex,
                nItemId = item.m_ItemInfo.m_nType,
                nCount = 1
            });
            // Waits until either the failure or the success response arrives.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed, GameMsgType.MSG_S2C_UseMutipleItemSuc);
        }
        else
        {
            NeedBuyVip();
        }
    }


    private void OnUpdateVIPInfo(GameMsgBase msg)
    {
        m_UIVIPCtrl.DoNotReturnLastUI();
        // Shows the success box only if no box has been shown and no buy request sent since the
        // panel opened, so a card used from the bag reports here while a purchase reports through
        // OnGetBuyVipResult.
        if (!m_bIsBuyVip)
        {
            CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
            // Builds the same message as OnGetBuyVipResult's success branch, filled with the title
            // text, VIP level and expiry time.
            System.DateTime dt = CommonFunc.GetDateTimeByInt64From1970(vipInfo.m_nExpiredTime);
            string content = SystemTips.GetTipsContent("VIP_BuyVIP_Success"
                                                        , new string[] { string.Empty
                                                        , m_lblTitleText.text
                                                        , vipInfo.m_nLevel.ToString()
                                                        , dt.ToString("yyyy-MM-dd hh:mm") });
            TipsBoxMgr.ShowOKTipsBox(content, new CallBKNoData(HideUIOnly));
            m_bIsBuyVip = true;
        }
    }

    private void OnGetBuyVipResult(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyVipRes msgRes = msg as GameMsg_S2C_RequestBuyVipRes;
        if (msgRes != null)
        {
            // Zero error type means success; otherwise msgRes.m_strErrorTips is used as the tip
            // key and filled with the title text.
            if (msgRes.m_nErrorType == 0)
            {
                m_UIVIPCtrl.DoNotReturnLastUI();
                CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
                System.DateTime dt = CommonFunc.GetDateTimeByInt64From1970(vipInfo.m_nExpiredTime);
                string content = SystemTips.GetTipsContent("VIP_BuyVIP_Success"
                                                            , new string[] { string.Empty
                                                            , m_lblTitleText.text
                                                            , vipInfo.m_nLevel.ToString()
                                                            , dt.ToString("yyyy-MM-dd hh:mm") });
                TipsBoxMgr.ShowOKTipsBox(content, new CallBKNoData(HideUIOnly));
            }
            else
            {
                string content = SystemTips.GetTipsContent(msgRes.m_strErrorTips
                                                            , new string[] { string.Empty
                                                            , m_lblTitleText.text});
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
        }
    }

    private void OnGetVipGoodsResult(GameMsgBase msg)
    {
        MallGood mallGood = null;
        GameMsg_S2C_MallSomeGoodsResult msgRes = msg as GameMsg_S2C_MallSomeGoodsResult;
        if (msgRes != null)
        {
            // Only the first entry of the returned goods map is used; the loop exits after one
            // item.
            foreach (uint key in msgRes.aGoodMap.Keys)
            {
                mallGood = (MallGood)msgRes.aGoodMap[key];
                break;
            }
            if (mallGood != null)
            {
                // An entry that is not yet valid gets its item info looked up by m_nType and is
                // checked again; if it is still invalid, no box is shown.
                if (!mallGood.IsValid())
                {
                    CItemInfo info = ItemDataMgr.GetByID(mallGood.m_nType);
                    if (info != null)
                    {
                        mallGood.m_ItemInfo = info;
                    }
                }
                if (mallGood.IsValid())
                {
                    string content = SystemTips.GetTipsContent("VIP_BuyVIP_Tips"
                                                    , new string[] { string.Empty
                                                    , mallGood.m_ItemInfo.m_strName
                                                    , mallGood.ShowPrice.ToString()
                                                    ,m_lblTitleText.text});
                    // ShowPrice is passed as the callback data, and RequestBuyVip goes on only if
                    // that value is a GoodsPrice.
                    TipsBoxMgr.ShowYesNoTipsBox(content, new CallBKWithData(RequestBuyVip)
                                                                , mallGood.ShowPrice);
                }
            }
            else
            {
                Debug.LogError("No VIP Card In Mall Data !");
            }
        }
    }

    private void NeedBuyVip()
    {
        bool bIsRequest = false;
        // Cached mall data is used when loaded and holding the selected card; in every other case
        // the goods are requested from the server and the answer arrives in OnGetVipGoodsResult.
        if (MallGoodsData.IsGoodsLoaded)
        {
            MallGood mallGoods = MallGoodsData.GetMallGoods(m_listCardID[m_nSelectIndex]);
            if (mallGoods != null)
            {
                GoodsPrice actualGP = GetActualGP(mallGoods);
                string content = SystemTips.GetTipsContent("VIP_BuyVIP_Tips"
                                                  , new string[] { string.Empty
                                                  , mallGoods.m_ItemInfo.m_strName
                                                  , GetMallPriceTxt(actualGP) 
                                                  , m_lblTitleText.text});
                TipsBoxMgr.ShowYesNoTipsBox(content, new CallBKWithData(RequestBuyVip),actualGP);
            }
            else
            {
                bIsRequest = true;
            }
        }
        else
        {
            bIsRequest = true;
        }

        if (bIsRequest)
        {
            RequestVipItemMallData();
        }
    }

    private GoodsPrice GetActualGP(MallGood mallGoods)
    {
        GoodsPrice actualGP = null;
        // Equipment takes its price from m_nPrice and other items from m_nCost; GoodsPrice
        // arguments below follow the same slot order as the player's Pt, Money and PtBind in
        // PayOff.
        uint mCoinPrice = mallGoods.m_ItemInfo.IsEquip() ? mallGoods.m_nPrice : mallGoods.m_nCost;
        uint leftMCoinPrice = mCoinPrice;
        uint couponCanUse = mallGoods.m_nUseChangePercent;
        if (MallUtil.IsCoupon(mallGoods))
        {
            // Coupon goods split the price by m_nUseChangePercent. Example: price 200 at 30
            // percent puts 60 in the second slot and 140 in the third; at 0 percent the third slot
            // keeps 200 and the second becomes uint.MaxValue.
            couponCanUse = (uint)((float)(mCoinPrice * couponCanUse) / 100.0f);
            leftMCoinPrice = mCoinPrice - couponCanUse;
            if (couponCanUse == 0)
            {
                couponCanUse = uint.MaxValue;
            }
            actualGP = new GoodsPrice(0, couponCanUse, leftMCoinPrice); 
        }
        else if (MallUtil.IsOnlyM(mallGoods))
        {
            // A rebate below 100 is applied as a percentage, so price 200 with rebate 80 becomes
            // 160 and the GoodsPrice gets the extra true flag; at 100 or more the full price is
            // kept.
            if (MallUtil.GetMallGoodRebate(mallGoods, false) < 100)
            {
                mCoinPrice = (uint)((float)(mCoinPrice * MallUtil.GetMallGoodRebate(mallGoods, false)) / 100.0f);
                actualGP = new GoodsPrice(mCoinPrice, 0, 0, true);
            }
            else
            {
                actualGP = new GoodsPrice(mCoinPrice, 0, 0);
            }
        }
        else if (MallUtil.CanUseAllGoldCoin(mallGoods))
        {
            if (MallUtil.GetMallGoodRebate(mallGoods, false) < 100)
            {
                mCoinPrice = (uint)((float)(mCoinPrice * MallUtil.GetMallGoodRebate(mallGoods, false)) / 100.0f);
                actualGP = new GoodsPrice(0, mCoinPrice, 0, true);
            }
            else
            {
                actualGP = new GoodsPrice(0, mCoinPrice, 0);
            }
        }
        else if (MallUtil.CanUseAllMBbind(mallGoods))
        {
            if (MallUtil.GetMallGoodRebate(mallGoods, false) < 100)
            {
                mCoinPrice = (uint)((float)(mCoinPrice * MallUtil.GetMallGoodRebate(mallGoods, false)) / 100.0f);
                actualGP = new GoodsPrice(0, 0, mCoinPrice, true);
            }
            else
            {
                actualGP = new GoodsPrice(0, 0, mCoinPrice);
            }
        }
        else
        {
            // A pay type matching none of the branches leaves actualGP null.
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + mallGoods.m_nType);
        }
        return actualGP;
    }

    private string GetMallPriceTxt(GoodsPrice actualGP)
    {
        string priceTxt = string.Empty;
        // Joins each nonzero amount with its currency tip in the order M coin, bound M coin, gold;
        // if all three are zero the result is empty.
        if (actualGP.PriceM > 0)
        {
            priceTxt = priceTxt + actualGP.PriceM.ToString() + SystemTips.GetTipsContent("Goods_Mcoin");
        }
        if (actualGP.PriceMbind > 0)
        {
            priceTxt = priceTxt + actualGP.PriceMbind.ToString() + SystemTips.GetTipsContent("Goods_MbindCoin");
        }
        if (actualGP.PriceG > 0)
        {
            priceTxt = priceTxt + actualGP.PriceG.ToString() + SystemTips.GetTipsContent("Goods_Gold");
        }
        return priceTxt;
    }

    private void RequestBuyVip(object ob)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("VIPUI_BuyCard RequestBuyVip, PlayerBase can ont be null.");
            return;
        }
        GoodsPrice goodsPrice = ob as GoodsPrice;
        if ((goodsPrice != null) && (player != null) && (player.RoleAttr != null))
        {
            // player.RoleAttr is required because PayOff reads the player's balances from it.
            PayOff(goodsPrice);
        }
    }

    private void PayOff(GoodsPrice goodsPrice)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("VIPUI_BuyCard PayOff, PlayerBase can ont be null.");
            return;
        }
        // The player's balances, in the same slot order as the price, are passed to
        // PayUtility.OnPayOff with QueryWhetherNeedCharge and OnBuyGoods as its two callbacks.
        GoodsPrice myPayInfo = new GoodsPrice(player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind);
        PayUtility.OnPayOff(goodsPrice, myPayInfo, new Callback(QueryWhetherNeedCharge)
                                                    , new CallBKWithData(OnBuyGoods));
    }

    private void QueryWhetherNeedCharge()
    {
        string content = string.Empty;
         content = SystemTips.GetTipsContent("VIP_BuyVIP_NotEnoughMoney");
         string buttonText = SystemTips.GetTipsContent("Goods_Recharge");
         // Only the confirm button has an action, which starts a recharge; the cancel callback is
         // null.
         TipsBoxMgr.ShowYesNoTipsBox(content, buttonText, new CallBKNoData(RequestRecharge), null);
    }

    private void OnBuyGoods(object o)
    {
        // Only the selected card ID is sent; the price shown earlier is not part of the message,
        // and the flag set afterwards keeps OnUpdateVIPInfo from showing a second box.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestBuyVip()
        {
            m_nVipCardID = m_listCardID[m_nSelectIndex]
        });
        m_bIsBuyVip = true;
    }

    private void RequestRecharge()
    {
        MainLogic.RequestRecharge();
    }

    private void RequestVipItemMallData()
    {
        // Requests mall data for the selected card only and blocks on the goods-result message.
        MallUtil.RequestSomeGoods(new List<uint>() { m_listCardID[m_nSelectIndex] });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT);
    }

    private void OpenMallCart()
    {
        CartControl.CallMallCart(CartControl.CartType.VIP, new List<uint>() { m_listCardID[m_nSelectIndex]});
        ShowUI(false);
    }

    private void HideUIOnly()
    {
        ShowUI(false);
    }

    private void OnCancelClick(GameObject obj)
    {
        ShowUI(false);
    }

    private void OnHideUI()
    {
        HideCardList();
    }

    // 选择列表
    public void OnChangeItem(int nIndex)
    {
        // Collapses the list first; nIndex is an index into m_listCardID, and the refresh rebuilds
        // the label and dropdown around the new selection.
        HideCardList();
        m_nSelectIndex = nIndex;
        RefreshCardItem();
    }

    private void HideCardList()
    {
        // Sends the "OnClick" event to m_FSMCard, both when the panel hides and when the selection
        // changes.
        m_FSMCard.SendEvent("OnClick");
    }

    private void OnFinishPopUpEvent()
    {

    }

    private void OnFinishWithdrewEvent()
    {

    }
}
