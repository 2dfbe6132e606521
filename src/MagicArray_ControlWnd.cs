/*
 * Runs the magic array draw window. Showing the window hides its sub-panels and loads the default
 * array, and InitMagicArrayInfo loads an array by index, resetting the confirmation flags when the
 * index changes. A paid draw goes through PrepareCallMagicArray, which prefers owned draw items
 * over money and may show a confirmation box. For money, CheckMoney checks the balance before
 * RequestCallMagicArray sends the request. The server reply updates the free-draw cooldown, opens
 * the reward panel and hides the main UI, and ShowMainUI brings the main UI back.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using static PrideLor.Client.Data.StaticData;

public class MagicArray_ControlWnd : UIWnd
{
    [SerializeField] 
    private MagicArray_PreviewControl m_PreviewCtrl;
    [SerializeField] 
    private MagicArray_ExchangeControl m_ExchangeCtrl;
    [SerializeField] 
    private MagicArray_RewardControl m_RewardCtrl;
    [SerializeField] 
    private MagicArray_TipsControl m_TipsCtrl;
    [SerializeField] 
    private MagicArray_LuckyStarControl m_LuckyStarCtrl;
    [SerializeField] 
    private ParticleSystem[] m_ParticleSys;
    [SerializeField] 
    private MagicArray_MainUIControl m_MainUICtrl;
    [SerializeField] 
    private GameObject m_BtnSwitchGroup;
    [SerializeField] 
    private FullScreen_FullShowPlayer mFullShow;

    private MagicArrayInfo m_CurMagicArray;
    /// <summary>
    /// 0 means a single draw and 1 a ten draw; RequestCallMagicArray sends whatever value is stored
    /// here.
    /// </summary>
    private byte m_nCurCallType;
    /// <summary>
    /// Draw item last chosen by CheckCallItem; when it changes, the confirmation flags are reset.
    /// </summary>
    private uint m_nCurCallItemID;
    private bool m_IsShowingReward;

    private ushort m_nLastArrayIndex;
    /// <summary>
    /// Together with m_bNeedTips, decides whether a confirmation box appears. Both are set to true
    /// when the array or the draw item changes. SetNeedShowTips can turn tips off, but the first
    /// money draw after a reset turns them back on.
    /// </summary>
    private bool m_bFirstUseMoney = true;
    private bool m_bNeedTips = true;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_magicarray;
        }
    }

    public bool IsShowingReward
    {
        get
        {
            return m_IsShowingReward;
        }
    }

    /// <summary>
    /// Sub-panels start hidden. The last index is zeroed, so a nonzero default index counts as a
    /// change and resets the tip flags.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        UIUtils.SetActive(m_PreviewCtrl.gameObject, false);
        UIUtils.SetActive(m_ExchangeCtrl.gameObject, false);
        UIUtils.SetActive(m_RewardCtrl.gameObject, false);
        UIUtils.SetActive(m_TipsCtrl.gameObject, false);
        UIUtils.SetActive(m_LuckyStarCtrl.gameObject, false);

        if (null != mFullShow)
        {
            mFullShow.Init();
        }

        m_nLastArrayIndex = 0;
        InitMagicArrayInfo(MagicArrayData.GetDefaultShowMagicIndex());
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_PreviewCtrl.ClearPreview();
        m_ExchangeCtrl.ClearExchangeInfo();
        m_RewardCtrl.ClearReward();
        m_TipsCtrl.ClearTipBox();

        m_MainUICtrl.Hide();    

        base.OnHideWnd();
    }

    public void InitMagicArrayInfo(ushort index)
    {
        m_CurMagicArray = MagicArrayData.GetMagicArrayInfoByIndex(index);
        // Missing config or a closed feature hides the main UI and shows a box whose OK button
        // closes the window.
        if (null != m_CurMagicArray && MagicArrayData.IsOpen)
        {
            if (m_nLastArrayIndex != index)
            {
                m_nLastArrayIndex = index;
                m_bFirstUseMoney = true;
                m_bNeedTips = true;
            }

            m_MainUICtrl.Init(this, m_CurMagicArray, true);
        }
        else
        {
            m_MainUICtrl.Hide();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MagicArray_NotGetConfig"), OnClickBackBtn);
        }
    }

    public void ShowMainUI()
    {
        m_IsShowingReward = false;
        // Scale 1 undoes the near-zero scale set by OpenRewardCtrl.
        m_MainUICtrl.SetHidedObjectScale(1.0f);
        UIUtils.SetActive(m_BtnSwitchGroup, true);
        m_MainUICtrl.SetPlayerCameraPos(true);
    }

    public void SetShowModelVisible(GameLayer layer)
    {
        if (null != m_MainUICtrl)
        {
            m_MainUICtrl.SetCameraCullingMask(layer);
        }
    }

    /// <summary>
    /// Takes an object so it can serve as a callback; anything other than a boxed bool throws.
    /// </summary>
    private void SetNeedShowTips(object need)
    {
        m_bNeedTips = (bool)need;
    }

    private void Start()
    {
        // Handlers are registered in Start, which Unity runs once per component, while OnShowWnd
        // runs on every show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, OnGetCallMagicArrayRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLuckyStarResult, OnGetLuckyStarRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMagicArrayConfig, OnGetMagicArrayConfig);

        m_MainUICtrl.OnStart(NetObserver);

        // Each particle system's scale is multiplied by its root scale; for example, a local scale
        // of 1 under a root scale of 0.5 becomes 0.5.
        for (int i = 0; i < m_ParticleSys.Length; ++i)
        {
            ParticleSystem ps = m_ParticleSys[i];
            Vector3 s = ps.transform.localScale;
            s = Vector3.Scale(s, CommonFunc.GetRootScale(ps.gameObject));
            ps.transform.localScale = s;
        }
    }

    private void Update()
    {
        m_MainUICtrl.OnUpdate(Time.deltaTime);
    }

    private void OpenRewardCtrl(GameMsg_S2C_RequestCallMagicArrayRes msg)
    {
        // The main UI objects are shrunk to a near-zero scale while the reward shows, and
        // ShowMainUI sets the scale back to 1.
        m_MainUICtrl.SetHidedObjectScale(0.00001f);
        UIUtils.SetActive(m_BtnSwitchGroup, false);

        UIUtils.SetActive(m_RewardCtrl.gameObject, true);
        m_RewardCtrl.InitReward(msg.m_nIndex, msg.m_nItemType, msg.m_nItemCount, msg.m_ListReward);
    }

    private void PrepareCallMagicArray(byte callType)
    {
        if (null != m_CurMagicArray)
        {
            m_nCurCallType = callType;

            bool itemEnought = false;
            uint callItemId = 0;
            uint callItemCount = 0;
            // Both outputs stay 0 when no listed item is held in the needed count, and that
            // selects the money path.
            CheckCallItem(callType, out callItemId, out callItemCount);

            uint costMoneyCount = 0;
            string tips = string.Empty;
            if (0 != callItemId && 0 != callItemCount)
            {
                itemEnought = true;
                string itemName = GetItemName(callItemId);
                tips = SystemTips.GetTipsContent("MagicArray_UseItemCall", callItemCount, itemName);
            }
            else
            {
                costMoneyCount = GetMoneyCostCount(callType);
                string moneyName = GetMoneyName(m_CurMagicArray.m_nMoneyType);
                tips = SystemTips.GetTipsContent("MagicArray_UseMoneyCall", costMoneyCount, moneyName);

                // The first money draw after a reset forces the confirmation box, even if tips
                // were turned off.
                if (m_bFirstUseMoney)
                {
                    m_bFirstUseMoney = false;
                    m_bNeedTips = true;
                }
            }

            // An item draw confirms straight into the request; a money draw confirms into
            // CheckMoney with the cost passed as data.
            if (m_bNeedTips)
            {
                if (itemEnought)
                {
                    m_TipsCtrl.gameObject.SetActive(true);
                    m_TipsCtrl.ShowTipBoxNoData(tips, RequestCallMagicArray,
                        null, this.gameObject);
                }
                else
                {
                    m_TipsCtrl.gameObject.SetActive(true);
                    m_TipsCtrl.ShowTipBoxWithData(tips, CheckMoney, costMoneyCount, null, null, this.gameObject);
                }
            }
            else
            {
                // Without tips, the request is sent at once for item and money draws alike.
                RequestCallMagicArray();
            }
        }
    }

    private void CheckMoney(object moneyCost)
    {
        // Expects the boxed uint given to ShowTipBoxWithData; any other type throws.
        uint moneyCount = (uint)moneyCost;

        uint money = 0;
        if (null != m_CurMagicArray)
        {
            money = GetMoneyPlayerCount(m_CurMagicArray.m_nMoneyType);
        }

        // Example: a cost of 100 against a balance of 80 goes to the shortage branch for the
        // array's money type.
        if (money >= moneyCount)
        {
            RequestCallMagicArray();
        }
        else
        {
            string tips = string.Empty;
            // Only MB offers recharge; bound MB and gold coin only show a notice, and any other
            // money type does nothing.
            if (m_CurMagicArray.m_nMoneyType == (byte)Money_Type.MB)
            {
                RequestRecharge();
            }
            else if (m_CurMagicArray.m_nMoneyType == (byte)Money_Type.MBbind)
            {
                tips = SystemTips.GetTipsContent("MagicArray_NotEnoughMBbind_no");
                TipsBoxMgr.ShowYesNoTipsBox(tips);
            }
            else if (m_CurMagicArray.m_nMoneyType == (byte)Money_Type.GoldCoin)
            {
                tips = SystemTips.GetTipsContent("MagicArray_NotEnoughGlodCoin_no");
                TipsBoxMgr.ShowYesNoTipsBox(tips);
            }
        }
    }

    private void RequestRecharge()
    {
        string tips = string.Empty;
        // Recharge is offered only when both the function switch and the charge setting are on;
        // otherwise a plain notice is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            tips = SystemTips.GetTipsContent("MagicArray_NotEnoughMB");
            string btnName = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(tips, btnName, DoRecharge);
        }
        else
        {
            tips = SystemTips.GetTipsContent("MagicArray_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    private void CheckCallItem(byte callType, out uint itemID, out uint itemCount)
    {
        itemID = 0;
        itemCount = 0;

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (null != mainPlayer && null != mainPlayer.RoleItem)
        {
            // Items are checked in list order, and the first one held in the needed count wins.
            for (int i = 0; i < m_CurMagicArray.m_ListCallItemInfo.Count; ++i)
            {
                MagicArrayCallItemInfo itemInfo = m_CurMagicArray.m_ListCallItemInfo[i];
                uint totalCount = mainPlayer.RoleItem.GetAllItemTotalCount(itemInfo.m_nItemType);
                uint needCount = 0;
                // Example: owning 12 of an item that needs 10 for a ten draw selects it with a
                // count of 10, while owning 9 moves on to the next entry. Call types other than 0
                // and 1 leave the need at 0, so no item qualifies.
                if (0 == callType)
                {
                    needCount = (uint)itemInfo.m_nItemCount;
                }
                else if (1 == callType)
                {
                    needCount = (uint)itemInfo.m_nItemCountTen;
                }

                if (0 != needCount && totalCount >= needCount)
                {
                    itemID = itemInfo.m_nItemType;
                    itemCount = needCount;

                    if (m_nCurCallItemID != itemID)
                    {
                        m_nCurCallItemID = itemID;
                        m_bFirstUseMoney = true;
                        m_bNeedTips = true;
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for call types other than 0 and 1.
    /// </summary>
    private uint GetMoneyCostCount(byte callType)
    {
        uint countCost = 0;
        if (0 == callType)
        {
            countCost = (uint)m_CurMagicArray.m_nMoneyCount;
        }
        else if (1 == callType)
        {
            countCost = (uint)m_CurMagicArray.m_nMoneyCountTen;
        }

        return countCost;
    }

    /// <summary>
    /// Returns 0 when there is no pay info or the money type is unknown.
    /// </summary>
    private uint GetMoneyPlayerCount(byte moneyType)
    {
        uint money = 0;
        PayInfo mainPlayerPayInfo = CommonLogic.GetMainPlayerPayInfo();
        if (null != mainPlayerPayInfo)
        {
            if (moneyType == (byte)Money_Type.MB)
            {
                money = mainPlayerPayInfo.PriceM;
            }
            else if (moneyType == (byte)Money_Type.MBbind)
            {
                money = mainPlayerPayInfo.PriceMbind;
            }
            else if (moneyType == (byte)Money_Type.GoldCoin)
            {
                money = mainPlayerPayInfo.PriceG;
            }
        }

        return money;
    }

    private string GetItemName(uint itemID)
    {
        string itemName = string.Empty;
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (null != itemInfo)
        {
            itemName = itemInfo.m_strName;
        }

        return itemName;
    }

    /// <summary>
    /// An unknown money type gives an empty name.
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

    private void OnClickBackBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnClickPreviewBtn()
    {
        if (null != m_CurMagicArray)
        {
            m_PreviewCtrl.gameObject.SetActive(true);
            m_PreviewCtrl.InitPreview(this, m_CurMagicArray.m_nIndex);
        }
    }

    private void OnClickExchangeBtn()
    {
        m_ExchangeCtrl.gameObject.SetActive(true);
        m_ExchangeCtrl.RequestExchangeList();
    }
    
    private void OnClickCallOnceBtn()
    {
        // The analytics event is sent only for MB and gold coin arrays.
        if (m_CurMagicArray.m_nMoneyType == (byte)Money_Type.MB)
        {
            GlobalFunc.SendUmengEventName("mbi_mfz_one");
        }
        else if (m_CurMagicArray.m_nMoneyType == (byte)Money_Type.GoldCoin)
        {
            GlobalFunc.SendUmengEventName("jinquan_mzd_one");
        }

        // A free draw skips the item check, the money check and the confirmation box, and sends a
        // single draw.
        if (m_MainUICtrl.IsFreeCall)
        {
            m_nCurCallType = 0;
            RequestCallMagicArray();
        }
        else
        {
            PrepareCallMagicArray(0);
        }
    }

    private void OnClickCallTenBtn()
    {
        if (m_CurMagicArray.m_nMoneyType == (byte)Money_Type.MB)
        {
            GlobalFunc.SendUmengEventName("mbi_mfz_ten");
        }
        else if (m_CurMagicArray.m_nMoneyType == (byte)Money_Type.GoldCoin)
        {
            GlobalFunc.SendUmengEventName("jiquan_mfz_ten");
        }
        PrepareCallMagicArray(1);
    }

    private void OnClickLuckStarBtn()
    {
        if (null != m_CurMagicArray)
        {
            MagicMsgSender.SendGetLuckyInfoReq(m_CurMagicArray.m_nIndex);
        }
    }

    private void OnClickGoldMBBtn()
    {
        InitMagicArrayInfo(2);
    }

    private void OnClickGoldArrayBtn()
    {
        InitMagicArrayInfo(1);
    }

    #region Get Network Message

    private void OnGetLuckyStarRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetLuckyStarInfoRes res = msg as GameMsg_S2C_GetLuckyStarInfoRes;
        if (null != res && null != m_LuckyStarCtrl)
        {
            m_LuckyStarCtrl.Init(res.m_LuckyStarInfoList);
        }
    }

    private void OnGetCallMagicArrayRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCallMagicArrayRes res = msg as GameMsg_S2C_RequestCallMagicArrayRes;
        if (null != res)
        {
            if (0 == res.m_nErrorType)
            {
                // Only a reply for the array still shown updates its free-draw cooldown and the
                // main UI; the reward panel opens in either case.
                if (m_CurMagicArray.m_nIndex == res.m_nIndex)
                {
                    m_CurMagicArray.m_nFreeChanceCD = res.m_nFreeCallCD;
                    
                    m_MainUICtrl.Init(this, m_CurMagicArray, false);
                    m_IsShowingReward = true;
                    m_MainUICtrl.SetPlayerCameraPos(false);
                }

                OpenRewardCtrl(res);
            }
            else
            {
                // Error codes map to tip keys by appending the number; for example, error 3 reads
                // MagicArray_CallMagicArrayRes_3.
                string tips = SystemTips.GetTipsContent("MagicArray_CallMagicArrayRes_" + res.m_nErrorType);
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }
    }

    private void OnGetMagicArrayConfig(GameMsgBase msg)
    {
        if (null != m_CurMagicArray)
        {
            // A config sync reloads the current array by its index, so the main UI is rebuilt from
            // fresh data.
            InitMagicArrayInfo(m_CurMagicArray.m_nIndex);
        }
    }

    #endregion Get Network Message

    #region Send Network Message

    private void RequestCallMagicArray()
    {
        // Sends the call type last stored by the click handler or by PrepareCallMagicArray, so
        // that value must be set before this runs.
        MagicMsgSender.SendCallMagicArrayReq(m_CurMagicArray.m_nIndex, m_nCurCallType);
    }

    #endregion Send Network Message
}
