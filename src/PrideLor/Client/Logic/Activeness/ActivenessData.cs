using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Activeness {
    /// <summary>
    /// Static client-wide cache. Both reward lists are keyed by Index, so their values come back in
    /// ascending Index order.
    /// </summary>
    public class ActivenessData {

        private static SortedList<ushort, ActivenessRewardInfo> m_activenessRewardsList = new SortedList<ushort, ActivenessRewardInfo>();

        private static SortedList<ushort, ActivenessRewardInfo> m_WeekRewardList = new SortedList<ushort, ActivenessRewardInfo>();

        public static ushort DayActiveness
        {
            get;
            set;
        }

        public static int WeekActiveness
        {
            get;
            set;
        }

        public static uint TotalActiveness
        {
            get;
            set;
        }

        public static bool HasOpenActiveness
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the activeness rewards list.
        /// </summary>
        public static List<ActivenessRewardInfo> GetActivenessRewardsList() {
            // Returns a new list, so changing it leaves the cache untouched. The items are the
            // same objects, so setting Recived on one changes the cached entry.
            return new List<ActivenessRewardInfo>(m_activenessRewardsList.Values);
        }

        public static List<ActivenessRewardInfo> GetWeekRewardList()
        {
            return new List<ActivenessRewardInfo>(m_WeekRewardList.Values);
        }

        /// <summary>
        /// Gets the activeness rewards count.
        /// </summary>
        /// <returns>The activeness rewards count.</returns>
        public static int GetActivenessRewardsCount() {
            return m_activenessRewardsList.Count;
        }

        /// <summary>
        /// Adds the activeness reward item.
        /// </summary>
        /// <param name="rewardInfo">Reward item.</param>
        public static bool AddActivenessRewardItem(ActivenessRewardInfo rewardInfo) {
            // A null item or a duplicate Index is rejected and logged as an error. The first item
            // stored for an Index is kept.
            if (rewardInfo != null && !HasRewardItem(rewardInfo.Index)) {
                m_activenessRewardsList.Add(rewardInfo.Index, rewardInfo);
                return true;
            } else {
                Debug.LogError("Add ActivenessRewardItem Error!");
                return false;
            }
        }

        /// <summary>
        /// Adds the week reward item.
        /// </summary>
        /// <param name="weekRewrdItem">Week rewrd item.</param>
        public static bool AddWeekRewardItem(ActivenessRewardInfo weekRewrdItem)
        {
            if (weekRewrdItem != null )
            {
                // A duplicate week Index returns false without logging, unlike the daily list.
                if( !m_WeekRewardList.ContainsKey( weekRewrdItem.Index) )
                {
                    // IsWeekReward is set only on items actually stored. A rejected duplicate
                    // keeps its own flag.
                    weekRewrdItem.IsWeekReward = true;
                    m_WeekRewardList.Add(weekRewrdItem.Index, weekRewrdItem);
                    return true;
                }
                return false;
            }
            else
            {
                Debug.LogError("Add AddWeekRewardItem Error!");
                return false;
            }
        }
        
        /// <summary>
        /// Resets the reward item status.
        /// </summary>
        /// <returns><c>true</c>, if reward item status was reset, <c>false</c> otherwise.</returns>
        /// <param name="rewardIndex">Reward index.</param>
        /// <param name="status">If set to <c>true</c> status.</param>
        public static bool ResetRewardItemStatus(ushort rewardIndex, bool status, bool isWeekReward) {
            ActivenessRewardInfo rewardInfo = null;
            // The flag picks the list. Daily and week lists are separate, so the same Index can
            // exist in both.
            if (isWeekReward) {
                if (HasWeekRewardItem(rewardIndex)) {
                    rewardInfo = m_WeekRewardList[rewardIndex];
                    rewardInfo.Recived = status;
                    return true;
                } else {
                    Debug.LogError("ResetRewardItemStatus Error : Invalid reward index.");
                    return false;
                }
            } else {
                if (HasRewardItem(rewardIndex)) {
                    rewardInfo = m_activenessRewardsList[rewardIndex];
                    rewardInfo.Recived = status;
                    return true;
                } else {
                    Debug.LogError("ResetRewardItemStatus Error : Invalid reward index.");
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Determines if has reward item the specified rewardIndex.
        /// </summary>
        /// <returns><c>true</c> if has reward item the specified rewardIndex; otherwise, <c>false</c>.</returns>
        /// <param name="rewardIndex">Reward index.</param>
        public static bool HasRewardItem(ushort rewardIndex) {
            return m_activenessRewardsList.ContainsKey(rewardIndex);
        }

        /// <summary>
        /// Determines if has week reward item the specified rewardIndex.
        /// </summary>
        /// <returns><c>true</c> if has week reward item the specified rewardIndex; otherwise, <c>false</c>.</returns>
        /// <param name="rewardIndex">Reward index.</param>  
        public static bool HasWeekRewardItem(ushort rewardIndex)
        {
            return m_WeekRewardList.ContainsKey(rewardIndex);
        }
        
        /// <summary>
        /// Gets the reward by index.
        /// </summary>
        /// <returns>The reward by index.</returns>
        /// <param name="rewardIndex">Reward index.</param>      
        public static ActivenessRewardInfo GetRewardByIndex(ushort rewardIndex) {
            // Unknown indexes give null, and callers must check for it.
            if (HasRewardItem(rewardIndex)) {
                return m_activenessRewardsList[rewardIndex];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Gets the week reward by index.
        /// </summary>
        /// <returns>The week reward by index.</returns>
        /// <param name="rewardIndex">Reward index.</param>
        public static ActivenessRewardInfo GetWeekRewardByIndex(ushort rewardIndex)
        {
            if (HasWeekRewardItem(rewardIndex))
            {
                return m_WeekRewardList[rewardIndex];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Clears the activeness all cache.
        /// </summary>
        public static void ClearActivenessAllCache() {
            // Unlike ClearActivenessCache, this also resets HasOpenActiveness.
            HasOpenActiveness = false;
            ClearActivenessCache();
        }

        /// <summary>
        /// Clears the activeness cache.(清除cache，开启活跃度界面时请求NetWork要最新的活跃度reward信息进行缓存)
        /// </summary>
        public static void ClearActivenessCache() {
            m_activenessRewardsList.Clear();
            m_WeekRewardList.Clear();
            DayActiveness = 0;
            WeekActiveness = 0;
            // GetActivenessDataRes does not assign TotalActiveness, so it stays zero after a
            // refresh unless it is set elsewhere.
            TotalActiveness = 0;
        } 

        /// <summary>
        /// Gets the activeness data res.（请求活跃度Reward后的回调）
        /// </summary>
        /// <param name="dataRes">Data res.</param>
        public static void GetActivenessDataRes( GameMsg_S2C_GetActivenessDataRes dataRes ) {
            if( dataRes != null ) {
                // Clearing first makes each reply replace the cache instead of merging into it.
                // Otherwise an Index left from an earlier reply would block the new item as a
                // duplicate.
                ClearActivenessCache();
                DayActiveness = dataRes.DayActiveness;
                WeekActiveness = dataRes.WeekActivenss;
                // A null list leaves that cache empty after the clear above.
                if( dataRes.RewardList != null ) {
                    for( int i = 0 ; i < dataRes.RewardList.Count; i++ ) {
                        AddActivenessRewardItem(dataRes.RewardList[i]);
                    }
                }
                if (dataRes.WeekRewards != null)
                {
                    for (int i = 0; i < dataRes.WeekRewards.Count; i++)
                    {
                        AddWeekRewardItem(dataRes.WeekRewards[i]);
                    }
                }
            } else {
                Debug.LogError("GetActivenessDataRes : GameMsg_S2C_GetActivenessDataRes is null !!");
            }
        }

        /// <summary>
        /// Gets the activeness reward res.（请求活跃度reward的回调）
        /// </summary>
        /// <param name="rewardRes">Reward res.</param>
        public static void GetActivenessRewardRes( GameMsg_S2C_GetActivenessRewardRes rewardRes) {
            if( rewardRes != null ) {
                // Only a reply with no error text and Result true marks the reward as received.
                // Failed replies leave the status unchanged. An Index not in the chosen list is
                // logged by ResetRewardItemStatus.
                if( string.IsNullOrEmpty(rewardRes.Error) && rewardRes.Result ) {
                    ResetRewardItemStatus(rewardRes.Index, true, rewardRes.IsWeekReward);
                }
            } else {
                Debug.LogError("GetActivenessRewardRes : GameMsg_S2C_GetActivenessRewardRes is null !!");
            }
        }
    	
    }
}
