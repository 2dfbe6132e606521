/*
 * Keeps a client-side cache of per-level VIP reward entries in one shared instance reached through
 * getInstance. Serialize rebuilds the whole cache from a server message list. The two
 * RefreshVIPItem overloads then patch fields of entries that already exist, so Serialize has to
 * run first or every refresh only logs an error. GetUCVIPInfo reads an entry back. Because the
 * cache is a SortedDictionary, enumerating UCVIPCacheDic gives entries in ascending level order.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;

namespace PrideLor.Client.Logic.VIP
{
    public class UCVIPData
    {
        private int uCVIPLevel;
        public int UCVIPLevel
        {
            get { return uCVIPLevel; }
            set { uCVIPLevel = value; }
        }

        /// <summary>
        /// Created on the first getInstance call. The constructor is private, so no other instance
        /// can be made.
        /// </summary>
        private static UCVIPData instance = null;

        private UCVIPData()
        { 
        }

        public static UCVIPData getInstance()
        {
            if (instance == null)
            {
                instance = new UCVIPData();
            } 
            return instance;
        }

        private SortedDictionary<int, UCVIPInfo> mUCVIPCacheDic = new SortedDictionary<int, UCVIPInfo>();
        
        /// <summary>
        /// UCVIP data cache dictionary.
        /// key - level,value - UCVIPInfo
        /// </summary>
        public SortedDictionary<int, UCVIPInfo> UCVIPCacheDic
        {
            get { return mUCVIPCacheDic; }
        }

        /// <summary>
        /// Serializes the UC viptable data and cache it.
        /// </summary>
        /// <param name="list">List.</param>
        public void Serialize(List<UCVIPInfoMsg> list)
        {
            // Clearing first makes each call a full replacement, so levels missing from the new
            // list disappear. The list itself must not be null, since its Count is read right
            // away.
            mUCVIPCacheDic.Clear();
            int num = list.Count;
            for(int i = 0;i < num;++i){
                UCVIPInfoMsg msg = list[i];
                if (msg != null)
                {
                    UCVIPInfo info = new UCVIPInfo();
                    info.mLevel = msg.mLevel;
                    info.mStatus = (UCVIPRewardStatus)msg.mStatus;
                    // When a level appears twice in one list, the last one wins: for levels 3, 5,
                    // 3 the second 3 replaces the first.
                    if (mUCVIPCacheDic.ContainsKey(info.mLevel))
                    {
                        mUCVIPCacheDic.Remove(info.mLevel);
                    }
                    mUCVIPCacheDic.Add(info.mLevel,info);
                }
                else
                {
                    Debug.LogError("UCVIPData Serialize failed.UCVIPInfoMsg can not be null.");
                }
            }
        }

        /// <summary>
        /// Refreshs the V IP item.
        /// </summary>
        /// <param name="level">Level.</param>
        public void RefreshVIPItem(int level,int lowLevel, List<RewardItemElem> rewardList)
        {
            // Only updates an entry that Serialize created. An unknown level is logged and no
            // entry is added, so the low level and reward list are dropped.
            if (mUCVIPCacheDic.ContainsKey(level))
            {
                UCVIPInfo info = mUCVIPCacheDic[level];
                if (info != null)
                {
                    info.mLowLevel = lowLevel;
                    info.mRewardItems = rewardList;
                }
                else
                {
                    Debug.LogError("UCVIPInfo data can not be null,level=" + level);
                }
            }
            else
            {
                Debug.LogError("RefreshUCVIP failed 1.Can not find level=" + level);
            }
        }

        /// <summary>
        /// Refreshs the V IP item.
        /// </summary>
        /// <param name="level">Level.</param>
        /// <param name="status">Status.</param>
        public void RefreshVIPItem(int level, UCVIPRewardStatus status)
        {
            // Uses the same lookup rules as the other overload, but changes only the reward
            // status.
            if (mUCVIPCacheDic.ContainsKey(level))
            {
                UCVIPInfo info = mUCVIPCacheDic[level];
                if (info != null)
                {
                    info.mStatus = status;
                }
                else
                {
                    Debug.LogError("UCVIPInfo data can not be null,level=" + level);
                }
            }
            else
            {
                Debug.LogError("RefreshUCVIP failed 2.Can not find level=" + level);
            }
        }

        /// <summary>
        /// Gets the UC viptable inof by level.
        /// </summary>
        /// <returns>The UCVIPI nfo.</returns>
        /// <param name="level">Level.</param>
        public UCVIPInfo GetUCVIPInfo(int level)
        {
            // Returns null instead of throwing for a level not in the cache, so callers must check
            // the result.
            if (mUCVIPCacheDic.ContainsKey(level))
            {
                return mUCVIPCacheDic[level];
            }
            return null;
        }
    }
}
