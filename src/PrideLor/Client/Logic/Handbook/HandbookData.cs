/*
 * Keeps one static table of per-costume counts for the whole client. HandbookLogic fills it from
 * the server, screens read it through the three getters, and local actions adjust it through the
 * three Change methods. The getters never add entries, but the Change methods first create a
 * missing entry, so a count can grow on a costume the server has not listed yet. DestroyData
 * empties the table and clears the completion flag, so the next session waits for the full table
 * again.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Handbook;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// How many players collected, liked and disliked each costume of the handbook, keyed by the
    /// costume's item type. The server sends the table in parts; HasGetHandbookInfo is set with
    /// the last part.
    /// </summary>
    public class HandbookData
    {
        public static bool HasGetHandbookInfo = false;
        private static Dictionary<uint, CHandbookMsgInfo> s_DicHandbookInfo = new Dictionary<uint, CHandbookMsgInfo>();

        public static void AddHandbookInfo(List<CHandbookMsgInfo> listInfo, bool isEnd)
        {
            for (int i = 0; i < listInfo.Count; i++)
            {
                // A later part replaces an entry with the same id whole, so a local change made
                // before that part arrives is lost.
                s_DicHandbookInfo[listInfo[i].mHandbookID] = listInfo[i];
            }
            if (isEnd)
            {
                HasGetHandbookInfo = true;
            }
        }

        public static int GetCollectmount(uint itemType)
        {
            CHandbookMsgInfo info = GetInfo(itemType, false);
            // A costume missing from the table reads as 0 in all three getters.
            return info != null ? info.mCollectAmount : 0;
        }

        public static int GetLikeAmount(uint itemType)
        {
            CHandbookMsgInfo info = GetInfo(itemType, false);
            return info != null ? info.mLikeAmount : 0;
        }

        public static int GetDislikeAmount(uint itemType)
        {
            CHandbookMsgInfo info = GetInfo(itemType, false);
            return info != null ? info.mDislikeAmount : 0;
        }

        public static void ChangeHandbookCollectAmount(uint itemType, int change)
        {
            GetInfo(itemType, true).mCollectAmount += change;
        }

        public static void ChangeHandbookLikeAmount(uint itemType, int change)
        {
            GetInfo(itemType, true).mLikeAmount += change;
        }

        public static void ChangeHandbookDislikeAmount(uint itemType, int change)
        {
            GetInfo(itemType, true).mDislikeAmount += change;
        }

        public static void DestroyData()
        {
            HasGetHandbookInfo = false;
            s_DicHandbookInfo.Clear();
        }

        /// <summary>
        /// With create false, a missing id returns null and the table is left untouched. With
        /// create true, a new entry keyed by the id is added and returned, so the Change methods
        /// never get null.
        /// </summary>
        private static CHandbookMsgInfo GetInfo(uint itemType, bool create)
        {
            CHandbookMsgInfo info = null;
            if (!s_DicHandbookInfo.TryGetValue(itemType, out info) && create)
            {
                info = new CHandbookMsgInfo();
                info.mHandbookID = itemType;
                s_DicHandbookInfo.Add(itemType, info);
            }
            return info;
        }
    }
}
