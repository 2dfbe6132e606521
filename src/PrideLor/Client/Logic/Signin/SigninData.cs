/*
 * Keeps a static cache of the daily check-in state. SetSigninInfo empties the cache and loads the
 * server's check-in info, then derives a sign-in state and reward type for each daily award entry.
 * An entry's state depends on its index compared with the signed-day count, the last and current
 * check-in dates, and the player's VIP level read from VIPData. UpdateSignIn advances the signed
 * count after a successful check-in and recomputes only the matching entry. Separate fields track
 * the seven-day accumulated reward cycle: the reward turn to claim, the days still pending, and
 * the reward configuration for each turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.VIP;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Signin {
    public class SigninData {
        public static List<SigninParam> m_SigninParamList = new List<SigninParam>();
        /// <summary>
        /// The server's current time as of the last info message. It does not advance on its own.
        /// </summary>
        public static DateTime m_CurTime = DateTime.MinValue;
        public static string m_HelpText = string.Empty;

        private static uint m_AlreadySigned = 0;
        private static uint m_nDays = 0;
        private static DateTime m_LastSigninTime = DateTime.MinValue;

        public static uint AlreadySigned { get { return m_AlreadySigned; } }
        /// <summary>
        /// True when the last check-in falls on a different calendar date from the server's current
        /// date.
        /// </summary>
        public static bool IsnotSigned { get { return m_LastSigninTime.Date != m_CurTime.Date; } }
        public static uint Days { get { return m_nDays; } }

        public static int CurrentTurnToGetReward { get { return m_currentRewardTurn; } }
        public static int CurrentAccumulatedDay {
            get {
                // Caps at 7 once the signed count reaches turn times 7, otherwise takes the count
                // modulo 7. Example: 10 signed at turn 1 gives 7; 10 signed at turn 2 gives 10 % 7
                // = 3.
                return (int)AlreadySigned >= CurrentTurnToGetReward * 7 ? 7 : (int)AlreadySigned % 7;
            }
        }

        private static int m_currentRewardTurn = 0;     // 当前可以领取第N次7天奖励(1 - max)
        private static List<int> m_rewardsToGet = new List<int>();   // 当前可以领取第几个7天的行为标志(1 - x)
        /// <summary>
        /// One reward list per seven-day turn, indexed by turn minus one.
        /// </summary>
        private static List<List<CheckInAccumulatedReward>> m_accumulateConfig = new List<List<CheckInAccumulatedReward>>();

        /// <summary>
        /// The message's lists are stored by reference, so a later ClearSigninCache empties those
        /// same list objects. VIPData must already hold the VIP info for signed entries to resolve
        /// to full or partial.
        /// </summary>
        public static void SetSigninInfo(GameMsg_S2C_GetCheckInInfoResult msg) {
            ClearSigninCache();
            m_AlreadySigned = msg.m_nDayID;
            m_SigninParamList = msg.m_DailyAwards;
            m_LastSigninTime = CommonFunc.GetDateTimeByUnsignedInt32From1970(msg.m_nCheckInTime);
            m_CurTime = CommonFunc.GetDateTimeByUnsignedInt32From1970(msg.m_nNowTime);
            m_HelpText = msg.m_strHelp;
            m_nDays = msg.m_nDays;

            m_currentRewardTurn = msg.m_nRewardTurnToGet;
            m_rewardsToGet = msg.m_nRewardListToGet;
            m_accumulateConfig = msg.m_accumulatedRewardConfig;
            InitSinginParams();
        }

        /// <summary>
        /// The count is incremented first, so the matching entry's index falls below the new count
        /// and is marked signed. Other entries keep their previous states.
        /// </summary>
        public static void UpdateSignIn(GameMsg_S2C_CheckInSuc msg) {
            m_AlreadySigned += 1;
            int id = GetIdByDayIdInAwards(msg.m_nDayId);
            if (id != -1) {
                if (id < m_SigninParamList.Count) {
                    SetSigninStateById(id, m_SigninParamList[id]);
                } else {
                    UnityEngine.Debug.LogError("Index of SigninAwards is out of range. Day id:" + id + ", Max:" + m_SigninParamList.Count);
                }
            } else {
                UnityEngine.Debug.LogError("Can't find id in DailyAwards");
            }
        }

        /// <summary>
        /// An item counts only when money and bind coin are both zero. Money counts only without
        /// bind coin, and bind coin counts alone. Example: item 0, money 100, bind coin 50 gives
        /// Error. A null item gives None plus a log. An item id missing from ItemDataMgr also stays
        /// None.
        /// </summary>
        public static SigninRewardType GetRewardType(uint money, uint bindCoin, RewardItemElem item) {
            SigninRewardType type = SigninRewardType.None;
            if (item != null) {
                if (item.m_nItemID != 0) {              //主要判断是物品类型，但是后台可能没有看到，物品和钱可能会同时存在
                    if (money == 0 && bindCoin == 0) {
                        CItemInfo itemInfo = ItemDataMgr.GetByID(item.m_nItemID);
                        if (itemInfo != null) {
                            if (itemInfo.IsCloth()) {
                                type = SigninRewardType.Cloth;
                            } else {
                                type = SigninRewardType.Prop;
                            }
                        } else {
                            Debug.LogError("CItemInfo didn't find by ID:" + item.m_nItemID);
                        }
                    } else {
                        type = SigninRewardType.Error;
                    }
                } else if (money != 0) {
                    if (bindCoin == 0) {
                        type = SigninRewardType.Money;
                    } else {
                        type = SigninRewardType.Error;
                    }
                } else if (bindCoin != 0) {
                    type = SigninRewardType.BindCoin;
                } else {
                    type = SigninRewardType.None;
                }
            } else {
                Debug.LogError("Item is null please check");
            }
            return type;
        }

        /// <summary>
        /// Linear search returning the list index of the first entry with that day id, or -1.
        /// </summary>
        public static int GetIdByDayIdInAwards(uint dayId) {
            int id = -1;
            for (int i = 0; i < m_SigninParamList.Count; i++) {
                if (dayId == m_SigninParamList[i].m_nDayId) {
                    id = i;
                    break;
                }
            }
            return id;
        }

        public static void ClearSigninCache() {
            m_SigninParamList.Clear();
            m_AlreadySigned = 0;
            m_LastSigninTime = DateTime.MinValue;
            m_CurTime = DateTime.MinValue;
            m_HelpText = string.Empty;
            m_nDays = 0;
            m_currentRewardTurn = 0;
            m_rewardsToGet.Clear();
            m_accumulateConfig.Clear();
        }

        /// <summary>
        /// True if any entry is NeedSign. Only the entry whose index equals the signed count can
        /// get that state.
        /// </summary>
        public static bool NeedToSign() {
            if (m_SigninParamList != null) {
                SigninParam param = null;
                for (int i = 0; i < m_SigninParamList.Count; i++) {
                    param = m_SigninParamList[i];
                    if (param != null && param.m_SigninState == SigninState.NeedSign) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when the turn is 0 or greater than the number of configured turns.
        /// </summary>
        public static List<CheckInAccumulatedReward> GetCurrentAccumulatedRewards() {
            List<CheckInAccumulatedReward> rewards = null;
            if (m_currentRewardTurn >= 1 && m_currentRewardTurn <= m_accumulateConfig.Count) {
                rewards = m_accumulateConfig[m_currentRewardTurn - 1];
            }

            return rewards;
        }

        public static bool HasGetReward(int day) {
            // True for any day not in the pending list, including days that were never offered.
            return !m_rewardsToGet.Contains(day);
        }

        #region Private Methods

        /// <summary>
        /// Runs after all fields are set, because each entry's state reads the signed count and
        /// both dates.
        /// </summary>
        private static void InitSinginParams() {
            SigninParam param = null;
            for (int i = 0; i < m_SigninParamList.Count; i++) {
                param = m_SigninParamList[i];
                if (param != null) {
                    SetSigninStateById(i, param);
                    param.m_RewardType = SigninData.GetRewardType(param.m_nMoney, param.m_nBindCoin, param.m_Item);
                }
            }
        }

        /// <summary>
        /// Example with 3 days signed: indexes 0 to 2 are signed, full or partial by VIP level.
        /// Index 3 is NeedSign if the last check-in date is before today, otherwise NotYet. Index 4
        /// and above are NotYet.
        /// </summary>
        private static void SetSigninStateById(int id, SigninParam param) {
            if (param != null) {
                SigninState state = SigninState.None;
                if (id < m_AlreadySigned) {
                    CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
                    if (param != null && vipInfo != null) {
                        // Full when the player's VIP level meets the entry's required VIP level,
                        // otherwise partial.
                        if (vipInfo.m_nLevel >= param.m_nVipLevel) {
                            state = SigninState.FullSign;
                        } else {
                            state = SigninState.PartSign;
                        }
                    } else {
                        state = SigninState.None;
                        Debug.LogError("SigninParam or CVIPInfo is empty , please check");
                    }
                } else if (id == m_AlreadySigned) {
                    // Only dates are compared, so check-ins at different times on the same day
                    // count as equal.
                    if (m_LastSigninTime.Date < m_CurTime.Date) {
                        state = SigninState.NeedSign;
                    } else if (m_LastSigninTime.Date == m_CurTime.Date) {
                        state = SigninState.NotYet;
                    } else {
                        state = SigninState.NotYet;
                        Debug.LogError("Current time is earlier than Last Signin Time");
                    }
                } else {
                    state = SigninState.NotYet;
                }
                param.m_SigninState = state;
            } else {
                Debug.LogError("SigninData.SetSigninStateById.param can not be null");
            }
        }
        #endregion

    }
}
