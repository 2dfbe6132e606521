/*
 * Shows the exchange panel. It fills the currency name and count labels, pages the exchange offers
 * into MagicArray_ExchangeUnit cells, and sends the exchange, list and paid-refresh requests. A
 * public list request waits for the server reply, which InitExchangeInfo handles by updating the
 * labels and then building or refreshing the grid. A cell asks for its page through RequestSearch.
 * The offers are then sliced from MagicArrayData and handed back through InitList, but only after
 * m_bListInit is set. The refresh button checks the cost against the player's money before asking
 * the server, with an optional confirmation first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;

public class MagicArray_ExchangeControl : NetMonoBehaviour
{
    [SerializeField]
    private MagicArray_TipsControl m_TipsCtrl;
    [SerializeField]
    private MagicArray_ExchangeList m_ExchangeList;

    [SerializeField]
    private UILabel m_LabelLWCoinName;
    [SerializeField]
    private UILabel m_LabelLWCoinCount;

    /// <summary>
    /// When true, the refresh button first shows a cost confirmation through m_TipsCtrl. When
    /// false, it calls CheckMoney directly. SetNeedShowTips switches it.
    /// </summary>
    private bool m_bNeedTips = true;
    /// <summary>
    /// Page count passed to ReinitList when the grid is first built; InitExchangeInfo sets it to 2
    /// before each such build.
    /// </summary>
    private int m_nPageCount = 2;

    /// <summary>
    /// Set by both public list requests and cleared by the next private RequestExchangeList, which
    /// forces page 0 once so new server data is shown from its start; later page turns keep the
    /// cell's own page.
    /// </summary>
    private bool m_bShowFirstPage;
    /// <summary>
    /// True once InitExchangeInfo has built the grid. InitList waits on it, and ClearExchangeInfo
    /// resets it so the next server reply rebuilds the grid rather than refreshing it.
    /// </summary>
    private bool m_bListInit;

    /// <summary>
    /// Cell that last asked for data through RequestSearch and that InitList fills; DestorySearch
    /// and ClearExchangeInfo drop it.
    /// </summary>
    private MagicArray_ExchangeUnit m_ExchangeUnit;

    public void RequestExchangeList()
    {
        m_bShowFirstPage = true;

        GameMsg_C2S_RequestExchangeList msg = new GameMsg_C2S_RequestExchangeList();
        NetworkMgr.SendMsg(msg);

        // Waits for either the list result or the refresh failure reply; Start registers the
        // handlers for both.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestExchangeListRes, GameMsgType.MSG_S2C_RequestRefreshExchangeListFail);
    }

    public void RequestRefreshExchangeList()
    {
        m_bShowFirstPage = true;

        GameMsg_C2S_RequestRefreshExchangeList msg = new GameMsg_C2S_RequestRefreshExchangeList();
        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestExchangeListRes, GameMsgType.MSG_S2C_RequestRefreshExchangeListFail);
    }

    /// <summary>
    /// Sends the slot index taken from the clicked offer row; the answer is handled in
    /// OnGetExchangeItemRes, and no wait is started here.
    /// </summary>
    public void RequestExchangeItem(ushort index)
    {
        GameMsg_C2S_RequestDoExchangeItem msg = new GameMsg_C2S_RequestDoExchangeItem();
        msg.m_nIndex = index;
        NetworkMgr.SendMsg(msg);
    }

    public void ClearExchangeInfo()
    {
        m_LabelLWCoinName.text = string.Empty;
        m_LabelLWCoinCount.text = string.Empty;

        m_bListInit = false;

        // OnCellHide also calls DestorySearch, which nulls the field, but only when the cell found
        // this control, so the field is cleared here as well.
        if (m_ExchangeUnit != null)
        {
            m_ExchangeUnit.OnCellHide();
            m_ExchangeUnit = null;
        }
    }

    #region Searh
    public void DestorySearch(MagicArray_ExchangeUnit exchangeUnit)
    {
        m_ExchangeUnit = null;
    }

    /// <summary>
    /// Remembers the asking cell so InitList can fill it, then slices the cached data using the
    /// cell's page and its per-page item count.
    /// </summary>
    public void RequestSearch(MagicArray_ExchangeUnit exchangeUnit)
    {
        m_ExchangeUnit = exchangeUnit;

        RequestExchangeList(exchangeUnit.ExchangePage, exchangeUnit.ExchangeCount);
    }
    #endregion

    #region Net
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestExchangeListRes, OnGetExchangeList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDoExchangeItemRes, OnGetExchangeItemRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestRefreshExchangeListFail, OnRefreshFail);
    }

    /// <summary>
    /// The reply body is not read; InitExchangeInfo and RequestExchangeList take their data from
    /// MagicArrayData.
    /// </summary>
    void OnGetExchangeList(PrideLor.Client.Network.GameMsgBase msg)
    {
        InitExchangeInfo();
    }

    void OnGetExchangeItemRes(PrideLor.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_RequestDoExchangeItemRes res = msg as GameMsg_S2C_RequestDoExchangeItemRes;
        if (res != null)
        {
            // Only error code 0 updates the labels and list. A tip is shown for every code, with
            // its key built from the code, e.g. code 0 gives MagicArray_ExchangeRes_0.
            if (res.m_nErrorType == 0)
            {
                InitExchangeInfo();
            }

            string tipsCont = SystemTips.GetTipsContent("MagicArray_ExchangeRes_" + res.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(tipsCont);
        }
    }

    void OnRefreshFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_RequestRefreshExchangeListFail res = msg as GameMsg_S2C_RequestRefreshExchangeListFail;
        if (res != null)
        {
            // Code 0 shows nothing. Any other code picks its tip by key, e.g. 3 gives
            // MagicArray_RefreshExchangeRes_3.
            if (res.m_nErrorType != 0)
            {
                string tipsCont = SystemTips.GetTipsContent("MagicArray_RefreshExchangeRes_" + res.m_nErrorType.ToString());

                if (res.m_nErrorType == 4)// Reload point
                {
                    string buttonOkTips = SystemTips.GetTipsContent("Goods_Recharge");
                    TipsBoxMgr.ShowYesNoTipsBox(tipsCont, buttonOkTips, DoRecharge);
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(tipsCont);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Page 0 is forced only on the first search after a public request. StopAllCoroutines cancels
    /// any earlier InitList still waiting, so only the newest slice reaches the cell. The total
    /// passed on is the full cached list size, from which the cell computes its page count.
    /// </summary>
    private void RequestExchangeList(int page, int count)
    {
        if (m_bShowFirstPage)
        {
            page = 0;
        }

        m_bShowFirstPage = false;

        List<MagicArrayExchangeInfo> exchangeList = MagicArrayData.GetExchangListBytePage(page, count);

        StopAllCoroutines();
        StartCoroutine(InitList(page, MagicArrayData.m_ListExchangeInfo.Count, exchangeList));
    }

    /// <summary>
    /// StartCoroutine runs this up to its first yield at once. If it is called while
    /// InitExchangeInfo is still inside ReinitList, the flag is still false, so the fill waits at
    /// least one frame until the flag is set.
    /// </summary>
    private IEnumerator InitList(int page, int totle, List<MagicArrayExchangeInfo> exchangeList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }

        m_ExchangeUnit.InitExchanges(page, totle, exchangeList);
    }

    /// <summary>
    ///  Update exchange info
    /// </summary>
    private void InitExchangeInfo()
    {
        // Init name         
        string itemName = string.Empty;

        CItemInfo itemInfo = ItemDataMgr.GetByID(MagicArrayData.m_nExchangeItemID);
        if (itemInfo != null)
        {
            itemName = itemInfo.m_strName;
        }

        // The item name stays empty when the exchange item ID has no item data.
        m_LabelLWCoinName.text = SystemTips.GetTipsContent("MagicArray_ExchangeTips", string.Empty, itemName);

        // Init count
        uint itemCount = 0;
        // The count stays 0 when there is no main player or no item container.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null)
        {
            itemCount = player.RoleItem.GetAllItemTotalCount(MagicArrayData.m_nExchangeItemID);
        }

        m_LabelLWCoinCount.text = itemCount.ToString();


        // Later replies only refresh the current cell; the first reply after a clear builds the
        // grid. The flag is set after ReinitList, so any search started inside it waits in
        // InitList.
        if (m_bListInit)
        {
            m_ExchangeList.RefreshCurrent();
        }
        else
        {
            m_nPageCount = 2;

            m_ExchangeList.ReinitList(m_nPageCount);
            m_bListInit = true;
        }
    }


    /// <summary>
    /// Click close btn
    /// </summary>
    void OnClickCloseBtn()
    {
        ClearExchangeInfo();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Click refresh btn
    /// </summary>
    void OnClickRefreshBtn()
    {
        // The cost travels as boxed data through the confirmation box, so CheckMoney receives it
        // as an object.
        uint needMoeny = (uint)MagicArrayData.m_nExchangeMoneyCount;

        if (m_bNeedTips)
        {
            string moneyType = GetMoneyName(MagicArrayData.m_nExchangeMoneyType);

            string cost = MagicArrayData.m_nExchangeMoneyCount.ToString();
            string tipsCont = SystemTips.GetTipsContent("MagicArray_RefreshExchange", string.Empty, cost, moneyType);

            m_TipsCtrl.gameObject.SetActive(true);
            m_TipsCtrl.ShowTipBoxWithData(tipsCont, CheckMoney, needMoeny, null, null, gameObject);
        }
        else
        {
            CheckMoney(needMoeny);
        }
    }

    /// <summary>
    /// A money type outside these three gives an empty name.
    /// </summary>
    private string GetMoneyName(byte moneyType)
    {
        string moneyName = string.Empty;

        if (moneyType == (byte)Money_Type.MB)
        {
            moneyName = SystemTips.GetTipsContent("Goods_Mcoin");
        }
        else if (moneyType == (byte)Money_Type.MBbind)
        {
            moneyName = SystemTips.GetTipsContent("Goods_MbindCoin");
        }
        else if (moneyType == (byte)Money_Type.GoldCoin)
        {
            moneyName = SystemTips.GetTipsContent("Goods_Gold");
        }

        return moneyName;
    }

    /// <summary>
    /// Maps type 1 to Pt, 3 to PtBind and 2 to Money. Any other type, or a missing player or
    /// attribute set, yields 0.
    /// </summary>
    private uint GetMoneyPlayerCount(byte moneyType)
    {
        uint count = 0;

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            if (moneyType == 1)
            {
                count = player.RoleAttr.Pt;
            }
            else if (moneyType == 3)
            {
                count = player.RoleAttr.PtBind;
            }
            else if (moneyType == 2)
            {
                count = player.RoleAttr.Money;
            }
        }

        return count;
    }

    /// <summary>
    /// Check if player has enough money.
    /// </summary>
    void CheckMoney(object moneyCost)
    {
        // moneyCost must be a boxed uint, as OnClickRefreshBtn passes; any other boxed type throws
        // InvalidCastException when unboxed.
        uint cost = (uint)moneyCost;

        uint playerMoneyCount = GetMoneyPlayerCount(MagicArrayData.m_nExchangeMoneyType);
        // Example: a cost of 50 with 30 held gives a lackCost of 20, shown in the tip for types 3
        // and 2. Type 1 goes to the recharge prompt, and any other type does nothing. Confirming
        // the type 3 or 2 prompt still sends the refresh request.
        if (playerMoneyCount >= cost)
        {
            RequestRefreshExchangeList();
        }
        else
        {
            string tipsCont = string.Empty;
            // Cannot go below zero, because this branch runs only when the held amount is less
            // than the cost.
            uint lackCost = cost - playerMoneyCount;

            if (MagicArrayData.m_nExchangeMoneyType == 1)
            {
                RequestRecharge();
            }
            else if (MagicArrayData.m_nExchangeMoneyType == 3)
            {
                tipsCont = SystemTips.GetTipsContent("MagicArray_NotEnoughMBbind", string.Empty, lackCost.ToString());

                TipsBoxMgr.ShowYesNoTipsBox(tipsCont, RequestRefreshExchangeList);
            }
            else if (MagicArrayData.m_nExchangeMoneyType == 2)
            {
                tipsCont = SystemTips.GetTipsContent("MagicArray_NotEnoughGlodCoin", string.Empty, lackCost.ToString());

                TipsBoxMgr.ShowYesNoTipsBox(tipsCont, RequestRefreshExchangeList);
            }
        }
    }

    /// <summary>
    /// The recharge button is offered only when both the recharge function switch and the charge
    /// setting are on; otherwise a plain notice is shown.
    /// </summary>
    private void RequestRecharge()
    {
        string tipsCont = string.Empty;

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
            && SystemSetting.IsOpenCharge())
        {
            tipsCont = SystemTips.GetTipsContent("MagicArray_NotEnoughMB");

            string buttonOkTips = SystemTips.GetTipsContent("Goods_Recharge");

            TipsBoxMgr.ShowYesNoTipsBox(tipsCont, buttonOkTips, DoRecharge);
        }
        else
        {
            tipsCont = SystemTips.GetTipsContent("MagicArray_NotEnoughMoney");

            TipsBoxMgr.ShowOKTipsBox(tipsCont);
        }

    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// Turns the refresh-cost confirmation in OnClickRefreshBtn on or off.
    /// </summary>
    public void SetNeedShowTips(bool need)
    {
        m_bNeedTips = need;
    }

}
