/*
 * Keeps the client's shared, static view of every in-game activity and answers which ones have
 * rewards waiting. A server reply handled by SerializeAllActivity replaces the per-activity
 * records, rebuilds the full and hot activity lists from the records marked for display, and sorts
 * them; smaller Serialize methods do the same for the CDK, binding and festival records.
 * Claim-success and total-update methods then patch those records in place as the player collects
 * rewards. The Has and Get queries read the same records to drive red-dot tips and counts. Because
 * sorting calls the reward queries, every record must be assigned before the lists are sorted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// Every member is static, so the fields below form one store shared by the whole client;
    /// creating an instance adds no state of its own.
    /// </summary>
    public class AllActivityData
    {
        public AllActivityData() { }
        /// <summary>
        /// Each record starts as a freshly built object, so queries made before the first server
        /// reply find an object instead of null; the Serialize methods later swap in the reply's
        /// objects.
        /// </summary>
        public static ChargeRewardActivityInfo m_ChargeRewardInfo = new ChargeRewardActivityInfo();
        public static ItemRewardActivityInfo m_ItemRewardInfo = new ItemRewardActivityInfo();
        public static HourlyOnlineActivityInfo m_HourlyOnlineInfo = new HourlyOnlineActivityInfo();
        public static PlainTextActivityInfo m_PlainTextInfo = new PlainTextActivityInfo();
        public static CDKeyActivityInfo m_CDKeyInfo = new CDKeyActivityInfo();
        public static FestivalFreeGiftInfo m_FreeGiftInfo = new FestivalFreeGiftInfo();
        public static FestivalWishInfo m_WishInfo = new FestivalWishInfo();
        public static FestivalBlessInfo m_BlessInfo = new FestivalBlessInfo();
        public static OnLineTimeRewardInfo m_OnLineTimeInfo = new OnLineTimeRewardInfo();
        public static BindInvCodeActivityInfo m_BindInvCodeInfo = new BindInvCodeActivityInfo();
        public static List<CActivityShareInfo> m_ShareList = new List<CActivityShareInfo>();
        /// <summary>
        /// Rebuilt on every SerializeAllActivity: cleared, refilled with displayable hot
        /// activities, then sorted by weight with the largest first.
        /// </summary>
        public static List<HotActivityInfo> m_HotActList = new List<HotActivityInfo>();
        /// <summary>
        /// Rebuilt the same way but ordered by SortAllActivity(); NotReadCount and isOpened read
        /// it, so both reflect only activities whose IsShowActivity returned true at the last full
        /// refresh.
        /// </summary>
        public static List<AllActivityInfo> m_AllActList = new List<AllActivityInfo>();
        public static FresherRewardData m_FresherRewardDataInfo = new FresherRewardData();
        public static ProprietaryActivityInfo m_proprietaryDataInfo = new ProprietaryActivityInfo();
        public static CMallShareActivityInfo m_MallShareActivitiInfo = new CMallShareActivityInfo();
        public static CStudioShareActivityInfo m_StudioShareActivitiInfo = new CStudioShareActivityInfo();
        public static CumulativeSpendForMedalActivityData m_MedalSpendActivitiInfo = new CumulativeSpendForMedalActivityData();
        public static BuyItemGotMedalActivityData m_MedalBuyItemActivitiInfo = new BuyItemGotMedalActivityData();
        public static SpendRewardActivityInfo m_SpendRewardInfo = new SpendRewardActivityInfo();
        public static DanceGroupRedEnvelopeInfo m_RedEnvelopeInfo = new DanceGroupRedEnvelopeInfo();
        public static ExchangeSealInfo m_ExchangeSealInfo = new ExchangeSealInfo();
        public static ExpenseAndRechargeDay m_ExpenseAndRechargeDay = new ExpenseAndRechargeDay();
        public static OldUserReturnInfo m_OldUserReturnInfo = new OldUserReturnInfo();
        public static OldUserInviteShareInfo m_OldUserInviteShareInfo = new OldUserInviteShareInfo();
        /// <summary>
        /// Maps an activity type to its configured sort weight; a type missing from it weighs 0 in
        /// SortByWeightConfig. UpdateActivityWeightConfig replaces it as a whole.
        /// </summary>
        public static Dictionary<ActivityType, ActivityWeight> m_activityWeightConfig = new Dictionary<ActivityType, ActivityWeight>();

        /// <summary>
        /// 是否显示累计充值赠送物品
        /// </summary>
        public static bool GetDailyRechargeSpendRewardState
        {
            // Set from outside this class; it alone decides the limited-time recharge/spend reward
            // state in both HasReceiveOrUnRead and HasRechargeSpendReward.
            get; set;
        }

        /// <summary>
        /// Counts entries of the sorted activity list whose m_hasRead flag is false; null entries
        /// are logged and skipped rather than counted, and an empty list gives 0.
        /// </summary>
        public static int NotReadCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < m_AllActList.Count; i++)
                {
                    if (m_AllActList[i] == null)
                    {
                        Debug.LogError("AllActivityData NotReadCount,m_AllActList[" + i + "] can not be null.");
                        continue;
                    }
                    if (!m_AllActList[i].m_hasRead)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        
        /// <summary>
        /// Holds the last answer of HasReceiveOrUnRead so other code can read it without
        /// recomputing; it changes only when that method runs.
        /// </summary>
        public static bool m_IsShowTips = false;

        /// <summary>
        /// Returns true when any activity has a claimable reward or anything is unread, and stores
        /// that answer in m_IsShowTips. count receives only the claimable-reward tally, not unread
        /// items. The charge and spend activities add at most one each, because their loops stop at
        /// the first reached, unclaimed tier, while the two medal activities add one per claimable
        /// tier. Example: a charge total of 300 with tiers of 100 (claimed) and 200 (not claimed)
        /// adds 1 and the loop breaks.
        /// </summary>
        public static bool HasReceiveOrUnRead(out int count)
        {
            count = 0;

            if (m_ChargeRewardInfo.m_ActivityOpen)
            {
                foreach (var chargeReward in m_ChargeRewardInfo.m_ListRewardInfo)
                {
                    if (m_ChargeRewardInfo.m_nChargeGrandTotal >= chargeReward.m_nTarget)
                    {
                        if (!chargeReward.m_bAlreadyGet)
                        {
                            count++;
                            break;
                        }
                    }
                }
            }

            // A current index of 0 means no online-time reward is in progress, so that case is
            // excluded before CanGetReward is asked.
            if (m_OnLineTimeInfo.m_ActivityOpen && m_OnLineTimeInfo.m_CurIndex != 0 && m_OnLineTimeInfo.CanGetReward())
            {
                count++;
            }

            if (m_SpendRewardInfo.m_ActivityOpen)
            {
                List<SpendRewardInfo> listSpendInfo = m_SpendRewardInfo.m_ListSpendInfo;
                // The list count is captured once in i, and j walks the entries.
                for (int i = listSpendInfo.Count, j = 0; j < i; j++)
                {
                    SpendRewardInfo iter = listSpendInfo[j];
                    if (iter != null)
                    {
                        if (m_SpendRewardInfo.m_nSpendGrandTotal >= iter.m_nTarget)
                        {
                            if (!iter.m_bAlreadyGet)
                            {
                                count++;
                                break;
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("WorldUI_Control ActivityEffect failed.SpendRewardInfo can not be null.");
                    }
                }
            }

            if (m_ItemRewardInfo.m_ActivityOpen)
            {
                if (m_ItemRewardInfo != null && m_ItemRewardInfo.m_ActivityOpen)
                {
                    PlayerBase player = CommonLogicData.MainPlayer;
                    if (player != null)
                    {
                        // Unlike HasItemReward, which compares m_CoinCount, this check totals the
                        // player's held items of the activity's item type.
                        uint totalItem = player.RoleItem.GetAllItemTotalCount(m_ItemRewardInfo.m_ItemType);
                        // Only the first tier is compared, so the list needs at least one entry;
                        // one is added however many tiers are met.
                        if (totalItem >= m_ItemRewardInfo.m_ListRewardInfo[0].m_nTarget)
                        {
                            count++;
                        }
                    }
                    else
                    {
                       Debug.LogError("WorldUI_Control ActivityEffect, PlayerBase can not be null.");
                    }
                }
            }

            if (null != m_MedalBuyItemActivitiInfo && m_MedalBuyItemActivitiInfo.m_ActivityOpen)
            {
                List<BuyItemGotMedalRewardData> listReward = m_MedalBuyItemActivitiInfo.m_listReward;
                for (int i = 0; i < listReward.Count; i++)
                {
                    // Each tier whose bought count has reached its required item count and that is
                    // not yet received adds one.
                    if (!listReward[i].m_bHasReceived && listReward[i].m_nCurrentCount >= listReward[i].m_nItemCount)
                    {
                        count++;
                    }
                }
            }

            if (null != m_MedalSpendActivitiInfo && m_MedalSpendActivitiInfo.m_ActivityOpen)
            {
                List<CumulativeSpendForMedalRewardData> listReward = m_MedalSpendActivitiInfo.m_listReward;
                for (int i = 0; i < listReward.Count; i++)
                {
                    // These tiers share one cumulative amount, which SpendGroundTotal keeps equal
                    // to the spend-reward total.
                    if (!listReward[i].m_bHasReceived && m_MedalSpendActivitiInfo.m_nCumulativeAmount >= listReward[i].m_nRequiredNum)
                    {
                        count++;
                    }
                }
            }

            // The limited-time recharge/spend state adds at most one, however many of its tiers
            // are claimable.
            if (GetDailyRechargeSpendRewardState)
            {
                count++;
            }

            // Claimable rewards take priority: once any were found the unread check below is
            // skipped.
            if (count > 0)
            {
                m_IsShowTips = true;
                return true;
            }
            
            // Reached only when count is 0; unread activities and unread announcements still turn
            // the tip on, but count stays 0.
            if (NotReadCount + AnnouncementData.NotReadCount > 0)
            {
                m_IsShowTips = true;
                return true;
            }

            m_IsShowTips = false;
            return false;
        }

        /// <summary>
        /// Counts item-reward tiers whose target does not exceed the current coin count; each tier
        /// is tested against the full balance, not a running remainder. Example: 50 coins with
        /// targets 20, 40 and 60 gives 2. Returns 0 when the activity is closed.
        /// </summary>
        public static int GetCanExchangeNum()
        {
            int num = 0;
            if (m_ItemRewardInfo.m_ActivityOpen)
            {
                for (int i = 0; i < m_ItemRewardInfo.m_ListRewardInfo.Count; i++)
                {
                    ItemRewardInfo iteminfo = m_ItemRewardInfo.m_ListRewardInfo[i];
                    if (m_ItemRewardInfo.m_CoinCount >= iteminfo.m_nTarget)
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Returns how many reached charge tiers are still unclaimed; isNotAllGet is true while
        /// fewer tiers are claimed than listed. It is computed even when the activity is closed,
        /// where nothing counts as claimed, so it is then true for any non-empty list and false for
        /// an empty one. Example: total 250 with tiers 100 (claimed), 200 and 300 gives 1 and
        /// isNotAllGet true.
        /// </summary>
        public static int GetChargeRewardNum(out bool isNotAllGet)
        {
            int num = 0;
            int receiveNum = 0;
            if (m_ChargeRewardInfo.m_ActivityOpen)
            {
                for (int i = 0; i < m_ChargeRewardInfo.m_ListRewardInfo.Count; i++)
                {
                    ChargeRewardInfo iteminfo = m_ChargeRewardInfo.m_ListRewardInfo[i];
                    if (m_ChargeRewardInfo.m_nChargeGrandTotal >= iteminfo.m_nTarget)
                    {
                        if(iteminfo.m_bAlreadyGet)
                        {
                            receiveNum++;
                        }
                        else
                        {
                            num++;
                        }
                    }
                }
            }
            isNotAllGet = receiveNum < m_ChargeRewardInfo.m_ListRewardInfo.Count;
            return num;
        }

        /// <summary>
        /// Same rule as GetChargeRewardNum applied to the spend tiers and the spend grand total;
        /// the count is read before the open check, so isNotAllGet again follows the list size when
        /// the activity is closed.
        /// </summary>
        public static int GetSpendRewardNum(out bool isNotAllGet)
        {
            int num = 0;
            int receiveNum = 0;

            List<SpendRewardInfo> listSpendInfo = m_SpendRewardInfo.m_ListSpendInfo;
            int count = listSpendInfo.Count;
            if (m_SpendRewardInfo.m_ActivityOpen)
            {
                for (int i = 0; i < count; i++)
                {
                    SpendRewardInfo iteminfo = listSpendInfo[i];
                    if(m_SpendRewardInfo.m_nSpendGrandTotal >= iteminfo.m_nTarget)
                    {
                        if(iteminfo.m_bAlreadyGet)
                        {
                            receiveNum++;
                        }
                        else
                        {
                            num++;
                        }
                    }
                }
            }
            isNotAllGet = receiveNum < count;
            return num;
        }

        /// <summary>
        /// Counts reached, unclaimed tiers of the limited-time recharge/spend activity, where the
        /// activity's award type decides what reaching means: recharge only, spend only, or both.
        /// awardType is AwardType.None when the activity is closed, and an award type outside the
        /// three cases counts nothing.
        /// </summary>
        public static int GetSpendRewardDayNum(out bool isNotAllGet, out AwardType awardType)
        {
            int num = 0;
            int receiveNum = 0;

            List<ExpenseAndRechargeInfo> listSpendInfo = m_ExpenseAndRechargeDay.m_ListRewardElem;
            int count = listSpendInfo.Count;
            if (m_ExpenseAndRechargeDay.m_ActivityOpen)
            {
                awardType = m_ExpenseAndRechargeDay.GetAwardType();
                for (int i = 0; i < count; i++)
                {
                    ExpenseAndRechargeInfo iteminfo = listSpendInfo[i];

                    switch (awardType)
                    {                       
                        case AwardType.Recharge:
                            if (m_ExpenseAndRechargeDay.m_Recharge >= iteminfo.m_nRechargeValue)
                            {
                                if (iteminfo.m_bAlreadyGet)
                                {
                                    receiveNum++;
                                }
                                else
                                {
                                    num++;
                                }
                            }
                            break;                    
                        case AwardType.RechargeSpend:
                            // Both thresholds must be met: a recharge of 100 and a spend of 40
                            // against tier values 100 and 50 do not qualify.
                            if(m_ExpenseAndRechargeDay.m_Recharge >= iteminfo.m_nRechargeValue && m_ExpenseAndRechargeDay.m_Expense >= iteminfo.m_nSpendValue)
                            {
                                if (iteminfo.m_bAlreadyGet)
                                {
                                    receiveNum++;
                                }
                                else
                                {
                                    num++;
                                }
                            }
                            break;
                        case AwardType.Spend:
                            if (m_ExpenseAndRechargeDay.m_Expense >= iteminfo.m_nSpendValue)
                            {
                                if (iteminfo.m_bAlreadyGet)
                                {
                                    receiveNum++;
                                }
                                else
                                {
                                    num++;
                                }
                            }
                            break;
                        default:
                            break;
                    }                  
                }
            }
            else
            {
                awardType = AwardType.None;
            }
            isNotAllGet = receiveNum < count;
            return num;
        }

        /// <summary>
        /// Rebuilds all activity state from one server reply. Both lists are cleared first so a
        /// refresh never duplicates entries; then each record is replaced by the reply's object and
        /// offered to AddAllAndHotActivityInfo, which lists only displayable ones.
        /// </summary>
        public static void SerializeAllActivity(GameMsg_S2C_GetAllActivitiesInfoSuc msg)
        {
            m_AllActList.Clear();
            m_HotActList.Clear();

            m_ChargeRewardInfo = msg.m_ChargeReward;
            AddAllAndHotActivityInfo(m_ChargeRewardInfo);

            m_ItemRewardInfo = msg.m_ItemReward;
            AddAllAndHotActivityInfo(m_ItemRewardInfo);

            m_HourlyOnlineInfo = msg.m_HourlyOnline;
            AddAllAndHotActivityInfo(m_HourlyOnlineInfo);

            m_PlainTextInfo = msg.m_PlainText;
            AddAllAndHotActivityInfo(m_PlainTextInfo);

            m_OnLineTimeInfo = msg.m_OnLineTime;
            AddAllAndHotActivityInfo(m_OnLineTimeInfo);

            m_MallShareActivitiInfo = msg.m_MallShareActivityInfo;
            AddAllAndHotActivityInfo(m_MallShareActivitiInfo);

            m_StudioShareActivitiInfo = msg.m_StudioShareActivitiInfo;
            AddAllAndHotActivityInfo(m_StudioShareActivitiInfo);

            m_MedalSpendActivitiInfo = msg.m_MedalSpendActivitiInfo;
            AddAllAndHotActivityInfo(m_MedalSpendActivitiInfo);

            m_MedalBuyItemActivitiInfo = msg.m_MedalBuyItemActivitiInfo;
            AddAllAndHotActivityInfo(m_MedalBuyItemActivitiInfo);

            m_SpendRewardInfo = msg.m_SpendReward;
            AddAllAndHotActivityInfo(m_SpendRewardInfo);

            m_RedEnvelopeInfo = msg.m_RedEnvelopeInfo;
            AddAllAndHotActivityInfo(m_RedEnvelopeInfo);
            // The exchange-seal record is taken from the reply only while the held one has no
            // reward elements, so once filled it keeps its contents across refreshes; it is never
            // added to the activity lists here.
            if(m_ExchangeSealInfo.mListRewardElem.Count == 0)
                m_ExchangeSealInfo = msg.m_ExchangeSealInfo;

            // The proprietary activity is replaced and listed only when this platform check
            // passes; otherwise the previous record stays and the activity never appears in the
            // lists.
            if (PrideLor.Client.Common.CommonFunc.IsiPhoneOfficial())
            {
                m_proprietaryDataInfo = msg.m_proprietaryInfo;
                AddAllAndHotActivityInfo(m_proprietaryDataInfo);
            }

            //限时累计充值活动
            m_ExpenseAndRechargeDay = msg.m_ExpenseAndRechargeDay;
            AddAllAndHotActivityInfo(m_ExpenseAndRechargeDay);

            m_OldUserReturnInfo = msg.m_OldReturnInfo;
            AddAllAndHotActivityInfo(m_OldUserReturnInfo);

            m_OldUserInviteShareInfo = msg.m_OldReturnShareInfo;
            AddAllAndHotActivityInfo(m_OldUserInviteShareInfo);

            // Sorting runs after every record above is assigned because SortAllActivity asks
            // HasRewards and CanExchange, which read those records; sorting earlier would rank
            // activities on the previous data.
            m_HotActList.Sort(SortHotActivity);
            SortAllActivity();

            // The fresher-reward data is neither listed nor sorted; GetFresherRewardCloth reads
            // it.
            m_FresherRewardDataInfo = msg.m_FresherRewardDataInfo;
        }

        /// <summary>
        /// A null message is ignored, keeping the previous CDK record.
        /// </summary>
        public static void SerializeCDKData(GameMsg_S2C_GetCDKeyInfoSuc msg)
        {
            if (null != msg)
            {
                m_CDKeyInfo = msg.m_CDKey;
            }
        }

        /// <summary>
        /// True when the last full refresh listed an activity of this type; a type hidden by
        /// IsShowActivity counts as not opened. The enum is compared as a byte, the form
        /// AllActivityInfo stores.
        /// </summary>
        public static bool isOpened(ActivityType type)
        {
            bool canOpen = false;
            for (int i = 0; i < m_AllActList.Count; i++)
            {
                AllActivityInfo iter = m_AllActList[i];
                if (iter.m_ActivityType == (byte)type)
                {
                    canOpen = true;
                    break;
                }
            }
            return canOpen;
        }

        /// <summary>
        /// Same as SerializeCDKData for the invitation-code binding record; a null message keeps
        /// the old one.
        /// </summary>
        public static void SerializeBindData(GameMsg_S2C_GetBindInfoSuc msg)
        {
            if (null != msg)
            {
                m_BindInvCodeInfo = msg.m_BindInvitationCode;
            }
        }

        /// <summary>
        /// Replaces the free-gift record with the reply's object; msg is read directly here, so it
        /// must not be null. The wish and bless handlers below follow the same pattern.
        /// </summary>
        public static void SerializeFestivalFreeGift(GameMsg_S2C_GetFestivalFreeGiftInfoSuc msg)
        {
            m_FreeGiftInfo = msg.m_FreeGift;
        }

        public static void SerializeFestivalWish(GameMsg_S2C_GetFestivalWishInfoSuc msg)
        {
            m_WishInfo = msg.m_Wish;
        }

        public static void SerializeFestivalBless(GameMsg_S2C_GetFestivalBlessInfoSuc msg)
        {
            m_BlessInfo = msg.m_Bless;
        }

        /// <summary>
        /// Sets m_State to 1 on every free-gift entry with this index; the loop does not stop at
        /// the first match, so duplicates all change, and an unknown index changes nothing.
        /// </summary>
        public static void GetFestivalFreeGift(byte index)
        {
            for (int i = 0; i < m_FreeGiftInfo.m_FreeGiftIndex.Count; i++)
            {
                if (m_FreeGiftInfo.m_FreeGiftIndex[i].m_Index == index)
                {
                    m_FreeGiftInfo.m_FreeGiftIndex[i].m_State = 1;
                }
            }
        }

        /// <summary>
        /// Copies the reward elements into the existing wish list instead of keeping rewardList, so
        /// later changes to the caller's list do not reach m_WishInfo; the other wish fields are
        /// overwritten outright.
        /// </summary>
        public static void SetNextWishReward(List<RewardItemElem> rewardList, int rewardMoney, bool mysterious, ushort count, ushort card)
        {
            m_WishInfo.m_WishItemList.Clear();
            for (int i = rewardList.Count, j = 0; j < i; j++)
            {
                m_WishInfo.m_WishItemList.Add(rewardList[j]);
            }
            m_WishInfo.m_WishMoney = rewardMoney;
            m_WishInfo.m_MysteriousGift = mysterious;
            m_WishInfo.m_WishCount = count;
            m_WishInfo.m_WishCard = card;
        }

        /// <summary>
        /// Marks the first bless gift with this index as collected; null entries are logged and
        /// skipped, and an unknown index changes nothing.
        /// </summary>
        public static void GetBlessReward(byte index)
        {
            List<FestivalBlessGiftItem> listBlessGiftItem = m_BlessInfo.m_BlessGiftItemList;
            for (int i = listBlessGiftItem.Count, j = 0; j < i; j++)
            {
                FestivalBlessGiftItem iter = listBlessGiftItem[j];
                if (iter != null)
                {
                    if (iter.m_Index == index)
                    {
                        iter.m_AlreadyGet = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetBlessReward failed.FestivalBlessGiftItem can not be null.");
                }
            }
        }

        /// <summary>
        /// New blessings go to the front so the list stays newest first, and m_BeBlessed is reset
        /// to the list length, so it counts stored blessings rather than being incremented.
        /// </summary>
        public static void GetNewBless(string friendName, byte bless)
        {
            FestivalBlessItem newBless = new FestivalBlessItem();
            newBless.m_RoleName = friendName;
            newBless.m_BlessWord = bless;
            m_BlessInfo.m_BlessItemList.Insert(0, newBless);
            m_BlessInfo.m_BeBlessed = m_BlessInfo.m_BlessItemList.Count;
        }

        /// <summary>
        /// Marks the first charge tier with this index as claimed, which drops it from the counts
        /// and red-dot checks in this class; an unknown index changes nothing.
        /// </summary>
        public static void GetChargeRewardSuc(byte index)
        {
            List<ChargeRewardInfo> listRewardInfo = m_ChargeRewardInfo.m_ListRewardInfo;
            for (int i = listRewardInfo.Count, j = 0; j < i; j++)
            {
                ChargeRewardInfo iter = listRewardInfo[j];
                if (iter != null)
                {
                    if (iter.m_nIndex == index)
                    {
                        iter.m_bAlreadyGet = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetChargeRewardSuc failed.ChargeRewardInfo can not be null.");
                }
            }
        }

        /// <summary>
        /// Same as GetChargeRewardSuc for the spend tiers.
        /// </summary>
        public static void GetSpendRewardSuc(byte index)
        {
            List<SpendRewardInfo> listSpendInfo = m_SpendRewardInfo.m_ListSpendInfo;
            for (int i = listSpendInfo.Count, j = 0; j < i; j++)
            {
                SpendRewardInfo iter = listSpendInfo[j];
                if (iter != null)
                {
                    if (iter.m_nIndex == index)
                    {
                        iter.m_bAlreadyGet = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetSpendRewardSuc failed.SpendRewardInfo can not be null.");
                }
            }
        }

        /// <summary>
        /// Marks the first limited-time recharge/spend tier with this index as claimed.
        /// GetDailyRechargeSpendRewardState is not touched here, so the red-dot flag changes only
        /// when it is set from outside.
        /// </summary>
        public static void RefreshRechargeSpendData(int index)
        {
            List<ExpenseAndRechargeInfo> listRechargeSpend = m_ExpenseAndRechargeDay.m_ListRewardElem;
            for (int i = listRechargeSpend.Count, j = 0; j < i; j++)
            {
                ExpenseAndRechargeInfo iter = listRechargeSpend[j];
                if (iter != null)
                {
                    if (iter.m_nIndex == index)
                    {
                        iter.m_bAlreadyGet = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetDailRechargeSpend can not be null.");
                }
            }
        }

        /// <summary>
        /// Overwrites, rather than adds to, the charge total that every charge tier is compared
        /// with.
        /// </summary>
        public static void ChangeChargeGroundTotal(int total)
        {
            m_ChargeRewardInfo.m_nChargeGrandTotal = total;
        }

        /// <summary>
        /// One spend total feeds two activities: the spend-reward total and the medal activity's
        /// cumulative amount both take it, so their tier checks always use the same figure.
        /// </summary>
        public static void SpendGroundTotal(int total)
        {
            m_SpendRewardInfo.m_nSpendGrandTotal = total;
            m_MedalSpendActivitiInfo.m_nCumulativeAmount = total;
        }

        /// <summary>
        /// Finds the tier by m_nLevel, the same key the medal claim methods use, and overwrites its
        /// bought count; the first match wins and an unknown level changes nothing.
        /// </summary>
        public static void UpdateBuyItemGotMedal(int nIndex, ushort nCurCount)
        {
            for (int i = 0; i < m_MedalBuyItemActivitiInfo.m_listReward.Count; i++)
            {
                if (m_MedalBuyItemActivitiInfo.m_listReward[i].m_nLevel == nIndex)
                {
                    m_MedalBuyItemActivitiInfo.m_listReward[i].m_nCurrentCount = nCurCount;

                    break;
                }
            }
        }

        /// <summary>
        /// Marks the first spend-medal tier at this level as received, which drops it from
        /// HasSpendMedalReward and HasReceiveOrUnRead.
        /// </summary>
        public static void SetSpendForMedalRewardSuc(byte nIndex)
        {
            for (int i = 0; i < m_MedalSpendActivitiInfo.m_listReward.Count; i++)
            {
                if (m_MedalSpendActivitiInfo.m_listReward[i].m_nLevel == nIndex)
                {
                    m_MedalSpendActivitiInfo.m_listReward[i].m_bHasReceived = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Same as SetSpendForMedalRewardSuc for the buy-item medal tiers.
        /// </summary>
        public static void SetBuyItemGotMedalSuc(byte nIndex)
        {
            for (int i = 0; i < m_MedalBuyItemActivitiInfo.m_listReward.Count; i++)
            {
                if (m_MedalBuyItemActivitiInfo.m_listReward[i].m_nLevel == nIndex)
                {
                    m_MedalBuyItemActivitiInfo.m_listReward[i].m_bHasReceived = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Pays for an exchanged tier by subtracting that tier's target from m_CoinCount. Example:
        /// 50 coins and a tier target of 20 leave 30, after which GetCanExchangeNum and
        /// HasItemReward use the new balance. An unknown index leaves the balance unchanged.
        /// </summary>
        public static void ChangeCoinCountByIndex(byte index)
        {
            List<ItemRewardInfo> listRewardInfo = m_ItemRewardInfo.m_ListRewardInfo;
            for (int i = listRewardInfo.Count, j = 0; j < i; j++)
            {
                ItemRewardInfo iter = listRewardInfo[j];
                if (iter != null)
                {
                    if (iter.m_nIndex == index)
                    {
                        m_ItemRewardInfo.m_CoinCount -= iter.m_nTarget;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData ChangeCoinCountByIndex failed.ItemRewardInfo can not be null.");
                }
            }
        }

        /// <summary>
        /// Returns the content of the bless word with this index, or an empty string when none
        /// matches. The loop does not break, so with duplicate indexes the last match wins.
        /// </summary>
        public static string GetBlessWordByIndex(byte index)
        {
            string retvalue = string.Empty;
            List<FestivalBlessWord> listBlessWord = m_BlessInfo.m_BlessWordList;
            for (int i = listBlessWord.Count, j = 0; j < i; j++)
            {
                FestivalBlessWord iter = listBlessWord[j];
                if (iter != null)
                {
                    if (iter.m_WordIndex == index)
                    {
                        retvalue = iter.m_WordContent;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetBlessWordByIndex failed.FestivalBlessWord can not be null.");
                }
            }
            return retvalue;
        }

        /// <summary>
        /// A positive index opens the online-time activity, but an index of 0 does not close it; it
        /// only sets m_CurIndex to 0, which the reward checks treat as nothing pending. The
        /// remaining time is always overwritten.
        /// </summary>
        public static void SetOlTimeInfo(OnLineRewardInfo info)
        {
            if (info.m_nIndex > 0)
            {
                m_OnLineTimeInfo.m_ActivityOpen = true;
            }
            m_OnLineTimeInfo.m_CurIndex = info.m_nIndex;
            m_OnLineTimeInfo.m_CurTimeRemain = info.m_nRemainTime;
        }

        /// <summary>
        /// Applies the server's next online-time state before marking the claimed item, so the
        /// timer and index are current even when no item matches index.
        /// </summary>
        public static void GetOlTimeSuc(OnLineRewardInfo info, ushort index)
        {
            SetOlTimeInfo(info);
            List<OnLineTimeItem> listOnLineItem = m_OnLineTimeInfo.m_OnLineTimeList;
            for (int i = listOnLineItem.Count, j = 0; j < i; j++)
            {
                OnLineTimeItem iter = listOnLineItem[j];
                if (iter != null)
                {
                    if (iter.m_nIndex == index)
                    {
                        iter.m_bAlreadyGet = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData GetOlTimeSuc failed.OnLineTimeItem can not be null.");
                }
            }
        }

        /// <summary>
        /// 交换奖励 icon红色提示 逻辑
        /// </summary>
        public static bool CanExchange(byte activityType)
        {
            // Only the item-reward activity supports exchange; every other type returns false.
            bool hasExchange = false;

            if (activityType == (byte)ActivityType.Activity_ItemReward)
            {
                hasExchange = HasItemReward();
            }

            return hasExchange;
        }

        /// <summary>
        /// Dispatches to the per-activity reward check for the six types handled here; any other
        /// type reports no reward, which also ranks it after rewarded activities when sorting.
        /// </summary>
        public static bool HasRewards(byte activityType)
        {
            bool hasReward = false;

            switch (activityType)
            {
                case (byte)ActivityType.Activity_SpendReward:
                    hasReward = HadSpendReward();
                break;

                case (byte)ActivityType.Activity_ChargeReward:
                    hasReward = HasChargeReward();
                break;

                case (byte)ActivityType.Activity_OnLineTime:
                    hasReward = HasOnLineTimeReward();
                break;

                case (byte)ActivityType.Activity_MedalBuyPackage:
                    hasReward = HasMedalBuyReward();
                break;

                case (byte)ActivityType.Activity_SpendMedalReward:
                    hasReward = HasSpendMedalReward();
                break;

                case (byte)ActivityType.Activity_ExpenseAndRecharge:
                    hasReward = HasRechargeSpendReward();
                    break;

                default:
                    break;
            }

            return hasReward;
        }

        /// <summary>
        /// True at the first tier that the charge total reaches and that is not yet claimed; null
        /// tiers are logged and skipped.
        /// </summary>
        private static bool HasChargeReward()
        {
            bool hasReward = false;
            int currentChargeValue = m_ChargeRewardInfo.m_nChargeGrandTotal;
            List<ChargeRewardInfo> chargeRewardInfos = m_ChargeRewardInfo.m_ListRewardInfo;

            for (int i = chargeRewardInfos.Count, j = 0; j < i; j++)
            {
                ChargeRewardInfo iter = chargeRewardInfos[j];
                if (iter != null)
                {
                    if (currentChargeValue >= iter.m_nTarget && (!iter.m_bAlreadyGet))
                    {
                        hasReward = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData HasSpendReward failed.ChargeRewardInfo can not be null.");
                }
            }

            return hasReward;
        }

        /// <summary>
        /// Same check for the spend tiers against the spend grand total.
        /// </summary>
        private static bool HadSpendReward()
        {
            bool hadReward = false;
            int currentSpendValue = m_SpendRewardInfo.m_nSpendGrandTotal;
            List<SpendRewardInfo> spendRewardInfos = m_SpendRewardInfo.m_ListSpendInfo;

            for (int i = spendRewardInfos.Count, j = 0; j < i; j++)
            {
                SpendRewardInfo iter = spendRewardInfos[j];
                if (iter != null)
                {
                    if (currentSpendValue >= iter.m_nTarget && (!iter.m_bAlreadyGet))
                    {
                        hadReward = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ActivityData HadSpendReward failed.SpendRewardInfo can not be null.");
                }
            }

            return hadReward;
        }

        /// <summary>
        /// Unlike HasReceiveOrUnRead, this does not look at m_ActivityOpen; a non-zero current
        /// index plus CanGetReward decide it.
        /// </summary>
        private static bool HasOnLineTimeReward()
        {
            if (m_OnLineTimeInfo != null && 
                0 != m_OnLineTimeInfo.m_CurIndex && 
                m_OnLineTimeInfo.CanGetReward())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the coin balance with the first-listed tier's target only, so it needs at least
        /// one tier, and that tier alone decides whether the exchange tip shows.
        /// </summary>
        private static bool HasItemReward()
        {
            if (m_ItemRewardInfo != null && 
                m_ItemRewardInfo.m_CoinCount >= m_ItemRewardInfo.m_ListRewardInfo[0].m_nTarget)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when any tier has reached its required bought count and is not yet received; the
        /// open flag is not checked here.
        /// </summary>
        private static bool HasMedalBuyReward()
        {
            bool hasMedalReward = false;
            if (null != m_MedalBuyItemActivitiInfo)
            {
                List<BuyItemGotMedalRewardData> listReward = m_MedalBuyItemActivitiInfo.m_listReward;
                for (int i = 0; i < listReward.Count; i++)
                {
                    if (!listReward[i].m_bHasReceived && listReward[i].m_nCurrentCount >= listReward[i].m_nItemCount)
                    {
                        hasMedalReward = true;
                        break;
                    }
                }
            }
            return hasMedalReward;
        }

        /// <summary>
        /// True when the shared cumulative amount reaches any tier that is not yet received; the
        /// open flag is not checked here.
        /// </summary>
        private static bool HasSpendMedalReward()
        {
            bool hasMedalReward = false;
            if (null != m_MedalSpendActivitiInfo)
            {
                List<CumulativeSpendForMedalRewardData> listReward = m_MedalSpendActivitiInfo.m_listReward;
                for (int i = 0; i < listReward.Count; i++)
                {
                    if (!listReward[i].m_bHasReceived && m_MedalSpendActivitiInfo.m_nCumulativeAmount >= listReward[i].m_nRequiredNum)
                    {
                        hasMedalReward = true;
                        break;
                    }
                }
            }
            return hasMedalReward;
        }

        public static bool HasRechargeSpendReward()
        {
            return GetDailyRechargeSpendRewardState;
        }

        /// <summary>
        /// Orders by m_Weight, highest first: x weight 5 and y weight 3 give -2, so x comes first.
        /// </summary>
        private static int SortAllActivity(AllActivityInfo x, AllActivityInfo y)
        {
            return -(x.m_Weight-y.m_Weight);
        }

        /// <summary>
        /// Same descending-weight order, used by m_HotActList.Sort.
        /// </summary>
        private static int SortHotActivity(HotActivityInfo x, HotActivityInfo y)
        {
            return -(x.m_Weight-y.m_Weight);
        }

        /// <summary>
        /// Only activities whose IsShowActivity returns true are listed; a hot one goes into both
        /// lists as two separate wrapper objects built from the same record.
        /// </summary>
        private static void AddAllAndHotActivityInfo(CActivityCommonInfo commonInfo)
        {
            if (commonInfo.IsShowActivity())
            {
                m_AllActList.Add(new AllActivityInfo(commonInfo));
                if (commonInfo.m_IsHot)
                {
                    m_HotActList.Add(new HotActivityInfo(commonInfo));
                }
            }
        }

        /// <summary>
        /// 根据各活动开关状态进行排序
        /// </summary>
        private static void SortAllActivity()
        {
            if (null != m_AllActList)
            {
                // The three criteria are handed to SortComparison in this order: claimable
                // rewards, then exchangeable items, then configured weight and type id.
                SortComparison<AllActivityInfo> comparer = new SortComparison<AllActivityInfo>(
                    SortByHasRewardToGet,
                    SortByHasExchagneItems,
                    SortByWeightConfig
                    );
                m_AllActList.Sort(comparer.Compare);
            }
        }

        /// <summary>
        /// Returns -1 when only a has a claimable reward, so it sorts first; 1 when only b has one;
        /// 0 when both or neither do, or when either is null. HasRewards runs on every comparison,
        /// so it reads the current reward state.
        /// </summary>
        private static int SortByHasRewardToGet(ref AllActivityInfo a, ref AllActivityInfo b)
        {
            if ((null == a) || (null == b))
            {
                return 0;
            }
            int leftHasReward = HasRewards(a.m_ActivityType) ? -1 : 0;
            int rightHasReward = HasRewards(b.m_ActivityType) ? -1 : 0;
            return leftHasReward - rightHasReward;
        }

        /// <summary>
        /// Same scheme for exchangeability; only the item-reward activity can score -1, since
        /// CanExchange accepts no other type.
        /// </summary>
        private static int SortByHasExchagneItems(ref AllActivityInfo a, ref AllActivityInfo b)
        {
            if ((null == a) || (null == b))
            {
                return 0;
            }
            int leftHasExchange = CanExchange(a.m_ActivityType) ? -1 : 0;
            int rightHasExchange = CanExchange(b.m_ActivityType) ? -1 : 0;
            return leftHasExchange - rightHasExchange;
        }

        /// <summary>
        /// Higher configured weight sorts first, and a type missing from the config weighs 0. Equal
        /// weights fall back to the type id, smaller first. Example: weights 10 and 5 give -5, so a
        /// leads; with equal weights, types 3 and 7 give -4, so a still leads.
        /// </summary>
        private static int SortByWeightConfig(ref AllActivityInfo a, ref AllActivityInfo b)
        {
            if ((null != a) && (null != b))
            {
                int leftWeight = 0;
                int rightWeight = 0;
                if (null != m_activityWeightConfig)
                {
                    if (m_activityWeightConfig.ContainsKey((ActivityType)a.m_ActivityType))
                    {
                        leftWeight = m_activityWeightConfig[(ActivityType)a.m_ActivityType].m_activityWeight;
                    }
                    if (m_activityWeightConfig.ContainsKey((ActivityType)b.m_ActivityType))
                    {
                        rightWeight = m_activityWeightConfig[(ActivityType)b.m_ActivityType].m_activityWeight;
                    }
                }
                if (leftWeight != rightWeight)
                {
                    return rightWeight - leftWeight;//越大越优先
                }
                return a.m_ActivityType - b.m_ActivityType;//越小越优先
            }
            return 0;
        }


        /// <summary>
        /// Returns a new list of the tiers whose own award type equals type, or an empty list when
        /// there are no tiers; the elements are shared with m_ExpenseAndRechargeDay, so changing
        /// them changes the stored data.
        /// </summary>
        public static List<ExpenseAndRechargeInfo> SeleteExpenseAndRecharge(AwardType type)
        {
            List<ExpenseAndRechargeInfo> list = new List<ExpenseAndRechargeInfo>();
            if (m_ExpenseAndRechargeDay.m_ListRewardElem.Count != 0)
            {
                list = m_ExpenseAndRechargeDay.m_ListRewardElem.FindAll((ExpenseAndRechargeInfo er) =>
                {
                    return er.GetAwardType() == type;
                });
            }
            return list;
        }

        /// <summary>
        /// Collects one clothing item per slot from every fresher-reward group: the item's
        /// m_anType[2] value picks the index in a fixed 22-element array, and a later item for the
        /// same slot overwrites an earlier one. Null groups and rewards, unknown item ids,
        /// non-clothing items and undefined slots are skipped, and unfilled slots stay null in the
        /// returned array.
        /// </summary>
        public static IEnumerable<CItemInfo> GetFresherRewardCloth()
        {
            var all = new CItemInfo[22];
            var group_infos = m_FresherRewardDataInfo.mFresherRewardInfo;
            for (int i = 0; i < group_infos.Count; i++)
            {
                var group_info = group_infos[i];
                if (null == group_info)
                {
                    continue;
                }
                for (int j = 0; j < group_info.m_ListReward.Count; j++)
                {
                    var reward_info = group_info.m_ListReward[j];
                    if (null == reward_info)
                    {
                        continue;
                    }
                    for (int k = 0; k < reward_info.m_ListRewardItems.Count; k++)
                    {
                        var item_info = reward_info.m_ListRewardItems[k];
                        var item_data = ItemDataMgr.GetByID(item_info.m_nItemID);
                        if (null == item_data)
                        {
                            continue;
                        }
                        if (!item_data.IsCloth() ||
                            item_data.m_anType[2] == (byte)EquipType.EquipType_Undefined)
                        {
                            continue;
                        }
                        // m_anType[2] must be below 22 to fit the array.
                        all[item_data.m_anType[2]] = item_data;
                    }
                }
            }
            return all;
        }

        /// <summary>
        /// A null argument keeps the current config. The dictionary is stored by reference, not
        /// copied, and affects ordering only at the next SortAllActivity run inside
        /// SerializeAllActivity.
        /// </summary>
        public static void UpdateActivityWeightConfig(Dictionary<ActivityType, ActivityWeight> data)
        {
            if (null != data)
            {
                m_activityWeightConfig = data;
            }
        }
    }
}
