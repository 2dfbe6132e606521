/*
 * Drives the promotion list screen and the challenge flow that starts from it. InitUI fills a
 * reusable grid with one row per promotion entry, and each row's join button calls
 * OpenPromotionSelectUI, which opens the select panel for that promotion. The select panel hands
 * the chosen CPromoteWay to StartChallenge, which checks charm level, charm value, currency and
 * items in that order. It then shows a toast, offers to buy missing items, or moves on to the
 * friend-invite step. A successful invite reply sends the start-challenge request, and that reply
 * opens the opponent picker or calls StartPromote directly; mPromoteWay, set by StartChallenge, is
 * read by every later step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;

public class UILWStar_PromotionCtrl : UIBaseBehavior
{
    // -- fields ------------------------------------------------
    [SerializeField]
    UISimpleGrid mSimpleGrid = null;

    [SerializeField]
    GameObject mItemPrefab = null;

    [SerializeField]
    UILWStar_PromotionSelectCtrl mPromotionSelectCtrl;

    [SerializeField]
    UILWStar_PromotionSelectMatchUI mPromoteSelectPlayerUI;

    [SerializeField]
    UILWStar_InviteFriend mInviteFriendCtrl;

    private UILWStar_Ctrl m_MainCtrl;

    /// <summary>
    /// Built on the first InitUI and reset on each InitUI and HideUI, so the same row objects are
    /// reused every time the screen opens.
    /// </summary>
    DragpanelItemCache<UILWStar_PromotionItem> mItemCached;

    [SerializeField]
    private Vector3 mShiftOffset = Vector3.zero;
    
    /// <summary>
    /// Passed as the argument to FriendData.GetStarFriendList when deciding whether the invite
    /// panel is shown; the serialized value can replace the default of 3.
    /// </summary>
    [SerializeField]
    private int m_NeedStar = 3;
    // -- inherited methods ------------------------------------
    public UILWStar_Ctrl MainCtrl
    {
        get { return m_MainCtrl; }
    }
    public override void InitUI(object initData)
    {
        base.InitUI(initData);

        // initData must be a UILWStar_Ctrl or null, because any other type makes this cast throw.
        m_MainCtrl = (UILWStar_Ctrl)initData;
        if (mItemCached == null)
        {
            mItemCached = new DragpanelItemCache<UILWStar_PromotionItem>(mItemPrefab, mSimpleGrid, mShiftOffset);
        }

        // Releases the rows from the previous open so that the loop below occupies a fresh set
        // rather than adding to the old one.
        mItemCached.ResetCache();

        UIUtils.SetActive(mInviteFriendCtrl, false);

        UILWStar_PromotionItem itemScript = null;
        List<CPromoteExamInfo> promotionList = StaticData.LWStarDataMgr.GetPromotionItemList();
        for (int i = 0; i < promotionList.Count; ++i)
        {
            itemScript = mItemCached.OccupyItem();
            if (itemScript != null)
            {
                itemScript.Init(i, promotionList[i], OpenPromotionSelectUI);
            }

            // Only the first row is tied to the Promotion_Guide_PointEnter guide step, which
            // points at that row's arrow and corner transforms.
            if (i == 0 && null != m_MainCtrl)
            {
                m_MainCtrl.GuideMgr.AttachTransform(ELWStarGuideStep.Promotion_Guide_PointEnter, itemScript.EnterGuideArrow, itemScript.EnterGuideTL_BR);
            }
        }
    }

    public override void HideUI()
    {
        if (mItemCached != null)
        {
            mItemCached.ResetCache();
        }

        base.HideUI();
    }

    protected void Start()
    {
        // These two server replies carry the flow on after StartChallenge: the invite reply leads
        // to the start-challenge request, and its reply leads to opponent selection.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_StartChallengeRes, OnStartChallengeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStarFriend, OnInviteStarFriendRes);
    }

    // -- field methods ----------------------------------------
    public void OpenPromotionSelectUI(byte promotionId)
    {
        // The id is stored so that the parameterless overload can reopen the same promotion later.
        mPromotionId = promotionId;
        if (mPromotionSelectCtrl != null)
        {
            mPromotionSelectCtrl.InitUI(this, promotionId);
        }

        // The guide step is finished one frame later inside WaitForShowGuide, not in this frame.
        StartCoroutine(WaitForShowGuide());
    }

    /// <summary>
    /// Reopens the panel for the last promotion opened; before any promotion has been opened, the
    /// id is 0.
    /// </summary>
    public void OpenPromotionSelectUI()
    {
        OpenPromotionSelectUI(mPromotionId);
    }

    public void StartChallenge(CPromoteWay promoteWay)
    {
        if (promoteWay == null)
        {
            return;
        }

        // Stored for IsConditionEnough, IsCurrencyEnough and StartPromote, which all read this
        // field rather than taking a parameter.
        mPromoteWay = promoteWay;
        string tipsContent = null;
        bool isTipsNotShow = false;
        // The way's charm level must be exactly one above the player's. For example, with a
        // current level of 4, a way at level 5 passes, while ways at 4 or 6 get the level tip.
        if (mPromoteWay.CharmLevel - LWStarData.CharmLevel != 1)
        {
            tipsContent = SystemTips.GetTipsContent("LWStar_ChallengeFail_LevelNotEnough");
        }
        else if (!LWStarData.IsCharmValueEnough(mPromoteWay.CharmLevel))
        {
            tipsContent = SystemTips.GetTipsContent("LWStar_ChallengeFail_CharmNotEnough");
        }
        else if (mPromoteWay.ConsumCurrencyType == 0 && (mPromoteWay.ConsumItemList == null || mPromoteWay.ConsumItemList.Count == 0))
        {
            // A way with currency type 0 and no consumed items costs nothing, so it skips the
            // confirmation box and goes straight to the invite step.
            isTipsNotShow = true;
            WhetherInviteFriend();
        }
        else if (!IsCurrencyEnough())
        {
            // The tip key ends with the currency type number, so type 2 looks up
            // "LWStar_ChallengeFail_CurrencyNotEnough_2".
            tipsContent = SystemTips.GetTipsContent("LWStar_ChallengeFail_CurrencyNotEnough_" + mPromoteWay.ConsumCurrencyType);
        }
        else
        {
            // check whether currency is enough
            Dictionary<uint, uint> needItemDict;
            // This call checks the items and the currency again, and builds the cost text shown in
            // the confirmation box.
            if (!IsConditionEnough(out tipsContent, out needItemDict))
            {
                // If any missing item is sold in the mall, a yes/no box offers to buy everything
                // missing. The shortfall dictionary is passed as the argument that WhetherBuyItem
                // receives.
                isTipsNotShow = WhetherShowTips(needItemDict);
                if (isTipsNotShow)
                {
                    tipsContent = SystemTips.GetTipsContent("LWStar_GotoBuy");
                    TipsBoxControl.ShowYesNoTipsBox(tipsContent, SystemTips.GetTipsContent("All_Buy"), WhetherBuyItem, needItemDict, null, null);
                }
                else
                {
                    tipsContent = SystemTips.GetTipsContent("LWStar_ChallengeFail");
                }
            }
            else
            {
                // All costs are met, so a confirmation box lists them, and choosing yes continues
                // to WhetherInviteFriend.
                isTipsNotShow = true;
                TipsBoxMgr.ShowYesNoTipsBox(tipsContent, WhetherInviteFriend, null);
            }
        }

        // When isTipsNotShow is true, a dialog or the invite step has already taken over;
        // otherwise the failure tip chosen above is shown as a toast.
        if (!isTipsNotShow)
        {
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tipsContent);
        }
    }

    CPromoteWay mPromoteWay;

    byte mPromotionId;

    /// <summary>
    ///  打开是否邀请好友界面
    /// </summary>
    void WhetherInviteFriend()
    {
        // If eligible friends exist, the select panel is swapped for the invite panel. Otherwise
        // an invite request with an empty list is sent, and its successful reply starts the
        // challenge through OnInviteStarFriendRes.
        var friends = FriendData.GetStarFriendList(m_NeedStar);
        bool bShowInterface = friends.Count > 0;
        UIUtils.SetActive(mPromotionSelectCtrl, !bShowInterface);
        UIUtils.SetActive(mInviteFriendCtrl, bShowInterface);
        if (bShowInterface)
        {
            if (mInviteFriendCtrl != null)
            {
                mInviteFriendCtrl.Show(this, friends);
            }
        }
        else // 立刻开始PK
        {
            FriendStarData.SendInviteFriendReq(StarFriendInviteType.LWStar, new List<uint>());
        }
    }

    /// <summary>
    /// Returns true as soon as one needed item id has a mall entry; an empty dictionary returns
    /// false.
    /// </summary>
    bool WhetherShowTips(Dictionary<uint, uint> needItemDict)
    {
        bool isTipsNotShow = false;
        foreach (var itemData in needItemDict)
        {
            PrideLor.Client.Network.Mall.MallGood mallGood = PrideLor.Client.Logic.Mall.MallGoodsData.GetMallGoods(itemData.Key);
            if (mallGood != null)
            {
                isTipsNotShow = true;
                break;
            }
        }

        return isTipsNotShow;
    }

    void WhetherBuyItem(object obj)
    {
        // obj is the shortfall dictionary given when the buy box was shown; the as cast yields
        // null for any other type.
        CartControl.CallMallCart(CartControl.CartType.E_MALL, obj as Dictionary<uint, uint>);
    }

    /// <summary>
    ///  判断挑战条件是否满足
    /// </summary>
    /// <param name="needItemDict">返回道具ID和所需道具个数</param>
    bool IsConditionEnough(out string tips, out Dictionary<uint, uint> needItemDict)
    {
        // Returns true only when every listed item is held in full and the currency, if any, is
        // affordable. The cost text is built as colored segments such as "[FFFF00]name*count[-]"
        // joined by the comma tip, and each item's shortfall is collected by id in needItemDict.
        bool retVal = false;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        needItemDict = new Dictionary<uint, uint>();
        if (mPromoteWay != null)
        {
            bool isAttachFlag = false;
            bool isCanChallenge = true;
            // check consume item
            if (mPromoteWay.ConsumItemList != null)
            {
                isAttachFlag = true;
                CItemReward itemReward = null;
                CItemInfo itemInfo = null;
                uint itemCount = 0;
                uint needCount = 0;
                for(int i = 0;i<mPromoteWay.ConsumItemList.Count;++i)
                {
                    itemReward = mPromoteWay.ConsumItemList[i];
                    if (itemReward == null)
                    {
                        continue;
                    }

                    itemCount = CommonLogic.GetAllItemTotalCount(itemReward.ItemId);
                    // Items that are held in full are only added to the cost text; items that are
                    // short are recorded in needItemDict instead.
                    if (itemCount >= itemReward.Count)
                    { 
                        itemInfo = ItemDataMgr.GetByID(itemReward.ItemId);
                        // A separator is added before every item entry after index 0.
                        if (i != 0)
                        {
                            stringBuilder.Append(SystemTips.GetTipsContent("LWStar_ChineseComma"));
                        }
                        
                        if (itemInfo != null)
                        {
                            stringBuilder.Append("[FFFF00]");
                            stringBuilder.Append(itemInfo.m_strName);
                            stringBuilder.Append("*");
                            stringBuilder.Append(itemReward.Count);
                            stringBuilder.Append("[-]");
                        }

                    }
                    else
                    {                   
                        // TryGetValue leaves needCount at 0 when the id is absent, so a repeated
                        // item id adds up its shortfalls. For example, if 5 are needed and 2 are
                        // held, 3 is recorded.
                        needItemDict.TryGetValue(itemReward.ItemId, out needCount);
                        needItemDict[itemReward.ItemId] = needCount + (itemReward.Count - itemCount);

                        isCanChallenge = false;
                    }
                }
            }

            // Currency is only checked when no item is short, so a false result with a non-empty
            // needItemDict always means items are missing.
            if (isCanChallenge)
            {
                // money
                if (mPromoteWay.ConsumCurrencyType == 0)
                {
                    retVal = true;
                }
                else
                {
                    PayInfo payInfo = CommonLogic.GetMainPlayerPayInfo();
                    // Missing pay info counts as not enough here, whereas IsCurrencyEnough treats
                    // missing pay info as enough.
                    bool isMoneyEnough = payInfo != null;
                    if (isMoneyEnough)
                    {
                        // Types 1, 2 and 3 compare against PriceM, PriceG and PriceMbind; any
                        // other non-zero type leaves the result true.
                        if (mPromoteWay.ConsumCurrencyType == 2)
                        {
                            isMoneyEnough = payInfo.PriceG >= mPromoteWay.ConsumCurrencyValue;
                        }
                        else if (mPromoteWay.ConsumCurrencyType == 3)
                        {
                            isMoneyEnough = payInfo.PriceMbind >= mPromoteWay.ConsumCurrencyValue;
                        }
                        else if (mPromoteWay.ConsumCurrencyType == 1)
                        {
                            isMoneyEnough = payInfo.PriceM >= mPromoteWay.ConsumCurrencyValue;
                        }
                    }

                    if (isMoneyEnough)
                    {
                        // isAttachFlag is set whenever the item list exists, even if it is empty,
                        // so in that case the separator comes before the currency entry.
                        if (isAttachFlag)
                        {
                            stringBuilder.Append(SystemTips.GetTipsContent("LWStar_ChineseComma"));
                        }

                        stringBuilder.Append("[FFFF00]");
                        stringBuilder.Append(SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)mPromoteWay.ConsumCurrencyType)));
                        stringBuilder.Append("*");
                        stringBuilder.Append(mPromoteWay.ConsumCurrencyValue);
                        stringBuilder.Append("[-]");
                        retVal = true;
                    }
                }
            }
        }

        // tips is always set, even on failure, but StartChallenge replaces it whenever this method
        // returns false.
        tips = SystemTips.GetTipsContent("LWStar_ChallengeTips", stringBuilder.ToString());
        return retVal;
    }

    /// <summary>
    /// Missing pay info, or a currency type other than 1 to 3, counts as enough. mPromoteWay is
    /// read without a null check, so this relies on StartChallenge having set it first.
    /// </summary>
    bool IsCurrencyEnough()
    {
        // check money
        bool isMoneyEnough = true;
        PayInfo payInfo = CommonLogic.GetMainPlayerPayInfo();
        if (payInfo != null)
        {
            if (mPromoteWay.ConsumCurrencyType == 2)
            {
                isMoneyEnough = payInfo.PriceG >= mPromoteWay.ConsumCurrencyValue;
            }
            else if (mPromoteWay.ConsumCurrencyType == 3)
            {
                isMoneyEnough = payInfo.PriceMbind >= mPromoteWay.ConsumCurrencyValue;
            }
            else if (mPromoteWay.ConsumCurrencyType == 1)
            {
                isMoneyEnough = payInfo.PriceM >= mPromoteWay.ConsumCurrencyValue;
            }
        }

        return isMoneyEnough;
    }

    void OnStartChallengeRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStar_StartChallengeRes resultMsg = msg as GameMsg_S2C_LWStar_StartChallengeRes;
        if (resultMsg == null)
        {
            return;
        }

        // An error of 0 means success; any other code becomes a tip key with the code appended and
        // is shown as a toast.
        if (resultMsg.m_nError == 0)
        {
            // If there are opponents, the select panel is hidden and the picker opens; with an
            // empty list, promotion starts at once with role id 0.
            if (resultMsg.m_listPlayer != null && resultMsg.m_listPlayer.Count > 0)
            {
                if (mPromotionSelectCtrl != null)
                {
                    mPromotionSelectCtrl.HideUI();

                    if (mPromoteSelectPlayerUI != null)
                    {
                        // The picker's close callback reopens the select panel through ResumeUI,
                        // which rebuilds it from its stored controller and promotion id.
                        mPromoteSelectPlayerUI.InitUI(resultMsg.m_listPlayer, StartPromote, () => { mPromotionSelectCtrl.ResumeUI(); });
                    }
                }
            }
            else
            {
                StartPromote(0);
            }
        }
        else
        {
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("LWStar_StartChallenge_" + resultMsg.m_nError));
        }
    }

    void OnInviteStarFriendRes(GameMsgBase msg)
    {
        GameMsg_S2C_InviteStarFriend resultMsg = msg as GameMsg_S2C_InviteStarFriend;
        if (resultMsg == null)
        {
            return;
        }

        // The start-challenge request sent here is answered in OnStartChallengeRes.
        if (resultMsg.m_Error == InviteStarError.FriendInviteStar_Ok)
        {
            // send level begin req
            LWStarMsgSender.SendStartChallengeReq();
        }
        else
        {
            // For failures, the tip key is the name of the error enum member.
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent(resultMsg.m_Error.ToString()));
        }
    }

    void StartPromote(uint roleId)
    {
        // DancePVE sends the promotion request directly with the chosen role id. Other challenge
        // types need a non-empty theme list and open the item bag picker with that list and its
        // count.
        if (mPromoteWay.ChallengeType == ELWStarChallengeType.DancePVE)
        {                    
            LWStarMsgSender.SendStartPromotionReq(roleId, null);
        }
        else if (mPromoteWay.ThemeList != null && mPromoteWay.ThemeList.Count > 0)
        {
            LWStarPromoteData.JumpItemBagPickUI(roleId, mPromoteWay.ThemeList, mPromoteWay.ThemeList.Count);
        }
        else
        {
            Debug.LogError("lwstar theme's config is error, count should be one.");
        }
    }

    IEnumerator WaitForShowGuide()
    {
        // Waits one frame before the guide step is marked finished.
        yield return null;

        if (m_MainCtrl != null)
        {
            m_MainCtrl.GuideMgr.FinishGuide(ELWStarGuideStep.Promotion_Guide_PointEnter);
        }
    }
}
