/*
 * Static cache of catwalk history entries keyed by index. The dictionary is created on the first
 * insert and dropped by ReleaseHistoryData, and MaxCount is a value the class only stores and
 * resets. Lookups before any insert or after a release return null or false without creating the
 * dictionary.
 */
using PrideLor.Client.Network.CatWalk;
using System.Collections.Generic;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkHistoryData
    {
        public CatWalkHistoryData()
        {
        }

        /// <summary>
        /// Inserts a new entry or overwrites an existing one: attaching index 2 twice keeps the
        /// second info. A null rankInfo is stored as it is, so CheckHasHistoryInfo can return true
        /// while GetHistoryInfo returns null.
        /// </summary>
        public static void AttachHistoryInfo(int nIndex, CatWalkHistoryInfo rankInfo)
        {
            if (CatWalkHistoryData.m_dicIndexToHistory == null)
            {
                CatWalkHistoryData.m_dicIndexToHistory = new Dictionary<int, CatWalkHistoryInfo>();
            }
            if (CatWalkHistoryData.m_dicIndexToHistory.ContainsKey(nIndex))
            {
                CatWalkHistoryData.m_dicIndexToHistory[nIndex] = rankInfo;
            }
            else
            {
                CatWalkHistoryData.m_dicIndexToHistory.Add(nIndex, rankInfo);
            }
        }

        /// <summary>
        /// Returns null both for a missing index and when the cache does not exist yet.
        /// </summary>
        public static CatWalkHistoryInfo GetHistoryInfo(int nIndex)
        {
            if (CatWalkHistoryData.m_dicIndexToHistory == null)
            {
                return null;
            }
            if (CatWalkHistoryData.m_dicIndexToHistory.ContainsKey(nIndex))
            {
                return CatWalkHistoryData.m_dicIndexToHistory[nIndex];
            }
            return null;
        }

        public static bool CheckHasHistoryInfo(int nIndex)
        {
            return CatWalkHistoryData.m_dicIndexToHistory != null && CatWalkHistoryData.m_dicIndexToHistory.ContainsKey(nIndex);
        }

        /// <summary>
        /// Clears and discards the cache and sets MaxCount to 0; the next AttachHistoryInfo creates
        /// a new dictionary.
        /// </summary>
        public static void ReleaseHistoryData()
        {
            if (CatWalkHistoryData.m_dicIndexToHistory != null)
            {
                CatWalkHistoryData.m_dicIndexToHistory.Clear();
                CatWalkHistoryData.m_dicIndexToHistory = null;
            }
            CatWalkHistoryData.m_nMaxCount = 0;
        }

        public static int MaxCount
        {
            get
            {
                return CatWalkHistoryData.m_nMaxCount;
            }
            set
            {
                CatWalkHistoryData.m_nMaxCount = value;
            }
        }

        private static Dictionary<int, CatWalkHistoryInfo> m_dicIndexToHistory = null;

        private static int m_nMaxCount;
    }
}
