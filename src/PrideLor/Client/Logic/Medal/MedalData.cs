/*
 * Static store for medal state, filled by MedalLogic and emptied by ClearAllMedalData. Medal info
 * is cached by id, and CheckEmptyIDs and IsNeedReqMedalInfo tell which ids are still missing from
 * that cache. Slot lookups go through m_DicUsingMedal, with ListEquipMedalTypes giving their
 * order. An id of 0 is treated as an empty slot and is never asked for.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// The player's medal score and its rule text, each fetched once, and the medals the server
    /// reports finished.
    /// </summary>
    public class MedalData
    {
        public static int MedalScore = 0;
        /// <summary>
        /// HasGetScore and HasGetDescribe turn true when their reply arrives, and only
        /// ClearAllMedalData sets them back.
        /// </summary>
        public static bool HasGetScore = false;
        public static string ScoreDescribe = string.Empty;
        public static bool HasGetDescribe = false;
        public static List<int> m_CompleteMedalIDList = new List<int>();
        /// <summary>
        /// The medals the client has info on, by id.
        /// </summary>
        public static Dictionary<int, MedalInfo> m_DicMedalInfo = new Dictionary<int, MedalInfo>();
        /// <summary>
        /// The medal worn in each kind's slot, by kind; ListEquipMedalTypes gives the slots' order.
        /// </summary>
        public static Dictionary<byte, int> m_DicUsingMedal = new Dictionary<byte, int>();
        public static List<byte> ListEquipMedalTypes = new List<byte>();
        public static List<int> ListMedalOnShow = new List<int>();
        public static List<MedalConditionInfo> m_ListMedalCondition = new List<MedalConditionInfo>();

        /// <summary>
        /// Equals the number of slot kinds from the last init reply.
        /// </summary>
        public static int AlreadyHasCount
        {
            get { return ListEquipMedalTypes.Count; }
        }

        /// <summary>
        /// Equals the number of condition rows in the last condition reply.
        /// </summary>
        public static int MedalGettingCount
        {
            get { return m_ListMedalCondition.Count; }
        }

        public static MedalInfo GetMedalInfo(int medalID)
        {
            MedalInfo info = null;
            m_DicMedalInfo.TryGetValue(medalID, out info);
            return info;
        }

        /// <summary>
        /// The ids among ids that the client has no info on, each once: those to ask the server for.
        /// </summary>
        public static List<int> CheckEmptyIDs(List<int> ids)
        {
            List<int> emptyIDs = new List<int>();
            if (ids != null)
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    // Skips 0, cached ids and repeats: ids {5, 0, 5, 7} with 7 cached give {5}.
                    if (ids[i] != 0 && !m_DicMedalInfo.ContainsKey(ids[i]) && !emptyIDs.Contains(ids[i]))
                    {
                        emptyIDs.Add(ids[i]);
                    }
                }
            }
            return emptyIDs;
        }

        public static int GetMedalIDOnUsingPos(byte medalType)
        {
            int medalID = 0;
            // TryGetValue leaves medalID at 0 for a kind with no entry, so an unknown kind reads
            // as an empty slot.
            m_DicUsingMedal.TryGetValue(medalType, out medalID);
            return medalID;
        }

        public static bool IsNeedReqMedalInfo(byte medalType)
        {
            int medalID = GetMedalIDOnUsingPos(medalType);
            return medalID != 0 && GetMedalInfo(medalID) == null;
        }

        public static List<byte> GetRangeEquipKeys(int offset, int count)
        {
            List<byte> keys = new List<byte>();
            // Out-of-range parts are clipped: offset -1 with count 3 on four kinds gives the kinds
            // at positions 0 and 1.
            for (int i = offset; i < offset + count && i < ListEquipMedalTypes.Count; i++)
            {
                if (i >= 0)
                {
                    keys.Add(ListEquipMedalTypes[i]);
                }
            }
            return keys;
        }

        public static bool CheckMedalOnShow(int medalID)
        {
            return ListMedalOnShow.Contains(medalID);
        }

        public static MedalConditionType SwitchConditionType(byte conditionType)
        {
            // Any byte at or above MAX maps to MAX, so callers never get an enum value beyond it.
            return conditionType < (byte)MedalConditionType.MAX ? (MedalConditionType)conditionType : MedalConditionType.MAX;
        }

        public static bool HasFinishMedal()
        {
            return m_CompleteMedalIDList.Count > 0;
        }

        public static void ClearAllMedalData()
        {
            MedalScore = 0;
            HasGetScore = false;
            ScoreDescribe = string.Empty;
            HasGetDescribe = false;
            // The finished-medal list is swapped for a new one rather than cleared, so a reference
            // taken from it earlier keeps its old ids. The other collections are emptied in place.
            m_CompleteMedalIDList = new List<int>();
            m_DicMedalInfo.Clear();
            m_DicUsingMedal.Clear();
            ListEquipMedalTypes.Clear();
            ListMedalOnShow.Clear();
            m_ListMedalCondition.Clear();
        }
    }
}
