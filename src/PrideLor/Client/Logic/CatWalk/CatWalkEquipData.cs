/*
 * Keeps the player's catwalk outfit groups in static state: a dictionary from group ID to
 * CatWalkClothGridInfo, a list of those IDs ordered by score, a base group limit, and a table from
 * VIP cloth count to the VIP levels that grant it. SetClothGroup has to run before the ordered
 * list exists, and DeleteClothGroup, GetFreeGroupID and CheckItemHasInUse work on those two
 * collections. GetFreeGroupID adds the current VIP level's extra groups to the base limit.
 * ReleaseData drops the groups and the role ID but keeps the other static values.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;
using UnityEngine;
using System;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkEquipData
    {
        public CatWalkEquipData()
        {
        }

        /// <summary>
        /// Builds the table from VIP levels 0 to VIPMaxLevel - 1, grouping the levels by
        /// m_nMaxCatWalkClothCount and skipping any level without privilege info. For example,
        /// levels 0 and 1 with count 0 and level 2 with count 1 give {0: [0, 1], 1: [2]}. Calling
        /// it again replaces the whole table.
        /// </summary>
        public static void InitCatWalkVipGirdsInfo()
        {
            ushort vipMaxLevel = VIPData.Instance.VIPMaxLevel;
            CatWalkEquipData.m_dicVipGridInfo = new Dictionary<byte, List<ushort>>();
            for (ushort level = 0; level < vipMaxLevel; level += 1)
            {
                CVIPPrivilegeInfo vipPrivilegeInfoByLevel = VIPData.Instance.GetVIPPrivilegeInfoByLevel(level);
                if (vipPrivilegeInfoByLevel != null)
                {
                    byte maxClothCount = vipPrivilegeInfoByLevel.m_nMaxCatWalkClothCount;
                    if (!CatWalkEquipData.m_dicVipGridInfo.ContainsKey(maxClothCount))
                    {
                        CatWalkEquipData.m_dicVipGridInfo.Add(maxClothCount, new List<ushort>());
                    }
                    CatWalkEquipData.m_dicVipGridInfo[maxClothCount].Add(level);
                }
            }
        }

        /// <summary>
        /// Returns the VIP levels whose cloth count equals nIndex. Returns null when the table has
        /// not been built or no level has that count. The returned list is the one stored in the
        /// table, so adding to it changes the table.
        /// </summary>
        public static List<ushort> GetVipLevelsByGridIndex(byte nIndex)
        {
            if (CatWalkEquipData.m_dicVipGridInfo == null)
            {
                return null;
            }
            if (CatWalkEquipData.m_dicVipGridInfo.ContainsKey(nIndex))
            {
                return CatWalkEquipData.m_dicVipGridInfo[nIndex];
            }
            return null;
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy; passing null makes GetMallBest return null.
        /// </summary>
        public static void SetMallBest(List<CItemBase> listMallBest)
        {
            CatWalkEquipData.m_listMallBest = listMallBest;
        }

        public static List<CItemBase> GetMallBest()
        {
            return CatWalkEquipData.m_listMallBest;
        }

        /// <summary>
        /// Stores the caller's dictionary itself, not a copy, then rebuilds the ordered ID list.
        /// Later changes the caller makes to that dictionary are visible here, but the order is not
        /// rebuilt until SetClothGroup is called again.
        /// </summary>
        public static void SetClothGroup(Dictionary<byte, CatWalkClothGridInfo> dicClothItems)
        {
            CatWalkEquipData.m_dicClothItems = dicClothItems;
            CatWalkEquipData.ArrayClothGroup();
        }

        /// <summary>
        /// Removes the ID from the ordered list and from the dictionary separately, logging an
        /// error for each one where it is missing; the remaining IDs keep their order. Both
        /// collections are used directly, so SetClothGroup must have run first.
        /// </summary>
        public static void DeleteClothGroup(byte nIndex)
        {
            if (CatWalkEquipData.m_listArrClothItem.Contains(nIndex))
            {
                CatWalkEquipData.m_listArrClothItem.Remove(nIndex);
            }
            else
            {
                Debug.LogError("CatWalkEquipData DeleteClothGroup,m_listArrClothItem not Contains key " + nIndex);
            }
            if (CatWalkEquipData.m_dicClothItems.ContainsKey(nIndex))
            {
                CatWalkEquipData.m_dicClothItems.Remove(nIndex);
            }
            else
            {
                Debug.LogError("CatWalkEquipData DeleteClothGroup,m_dicClothItems not Contains key " + nIndex);
            }
        }

        /// <summary>
        /// Orders group IDs by ascending score with a full double loop that swaps whenever
        /// scores[i] &lt; scores[j]. Trace with scores [2, 1, 3]: i=0 swaps with j=2, giving [3, 1,
        /// 2]; i=1 swaps with j=0, giving [1, 3, 2]; i=2 swaps with j=1, giving [1, 2, 3]. Equal
        /// scores never swap.
        /// </summary>
        private static void ArrayClothGroup()
        {
            // For a null or empty dictionary it only logs an error, so the previous ordered list
            // stays in place.
            if (CatWalkEquipData.m_dicClothItems != null && CatWalkEquipData.m_dicClothItems.Count > 0)
            {
                List<byte> list = new List<byte>();
                // Parallel lists: every swap exchanges both lists at the same indexes, so each ID
                // stays paired with its score.
                List<int> scores = new List<int>();
                foreach (KeyValuePair<byte, CatWalkClothGridInfo> keyValuePair in CatWalkEquipData.m_dicClothItems)
                {
                    list.Add(keyValuePair.Key);
                    scores.Add(keyValuePair.Value.nScore);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (scores[i] < scores[j])
                        {
                            byte groupId = list[i];
                            list[i] = list[j];
                            list[j] = groupId;
                            int score = scores[i];
                            scores[i] = scores[j];
                            scores[j] = score;
                        }
                    }
                }
                CatWalkEquipData.m_listArrClothItem = list;
            }
            else
            {
                Debug.LogError("CatWalkEquipData ArrayClothGroup,m_dicClothItems Is Empty.");
            }
        }

        /// <summary>
        /// Returns null before SetClothGroup, after ReleaseData, or for an ID that is not present.
        /// </summary>
        public static CatWalkClothGridInfo GetClothInfo(byte nIndex)
        {
            if (CatWalkEquipData.m_dicClothItems != null && CatWalkEquipData.m_dicClothItems.ContainsKey(nIndex))
            {
                return CatWalkEquipData.m_dicClothItems[nIndex];
            }
            return null;
        }

        /// <summary>
        /// Returns the lowest group ID not in the ordered list, scanning up to MaxGroups plus, for
        /// a VIP player, that level's m_nMaxCatWalkClothCount. For example, MaxGroups 3, a VIP
        /// extra of 2 and used IDs {0, 1, 3} scan IDs 0 to 4 and return 2. It returns 0 both when
        /// the list is null and when no ID is free (the second case also logs an error), so a
        /// result of 0 alone does not prove group 0 is free.
        /// </summary>
        public static byte GetFreeGroupID()
        {
            byte result = 0;
            if (CatWalkEquipData.m_listArrClothItem != null)
            {
                bool found = false;
                byte maxGroups = CatWalkEquipData.MaxGroups;
                if (CommonLogicData.MainPlayer.RoleAttr.IsVIP)
                {
                    CVIPPrivilegeInfo vipPrivilegeInfoByLevel = VIPData.Instance.GetVIPPrivilegeInfoByLevel(CommonLogicData.MainPlayer.RoleAttr.VIPLevel);
                    if (vipPrivilegeInfoByLevel != null)
                    {
                        maxGroups += vipPrivilegeInfoByLevel.m_nMaxCatWalkClothCount;
                    }
                    else
                    {
                        // A VIP player whose level has no privilege info gets only the base limit.
                        Debug.LogError("CatWalkEquipData GetFreeGroupID,No VIP Info " + CommonLogicData.MainPlayer.RoleAttr.VIPLevel);
                    }
                }
                for (int i = 0; i < maxGroups; i++)
                {
                    if (!CatWalkEquipData.m_listArrClothItem.Contains((byte)i))
                    {
                        result = (byte)i;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    Debug.LogError("CatWalkEquipData GetFreeGroupID, Can't Find a Free GroupID");
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true when any group not listed in listIgnoreGroupIDs has a cloth whose item type
        /// equals nItemID. A null ignore list checks every group, and with no groups the result is
        /// false. Passing the ID of the group being edited leaves its own items out of the check.
        /// </summary>
        public static bool CheckItemHasInUse(uint nItemID, List<byte> listIgnoreGroupIDs)
        {
            if (CatWalkEquipData.m_dicClothItems != null)
            {
                foreach (KeyValuePair<byte, CatWalkClothGridInfo> keyValuePair in CatWalkEquipData.m_dicClothItems)
                {
                    if (listIgnoreGroupIDs != null && listIgnoreGroupIDs.Contains(keyValuePair.Key))
                    {
                        continue;
                    }
                    foreach (KeyValuePair<ItemCloth_Type, CEquipItem> clothPair in keyValuePair.Value.m_dicCloth)
                    {
                        if (clothPair.Value.m_ItemInfo.m_nType == nItemID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Valid IDs run from 0 to MaxGroups - 1: with MaxGroups 3, IDs 0 to 2 pass, while 3 logs
        /// an error and returns false. Only the base limit is compared here, with no VIP extra.
        /// </summary>
        public static bool CheckGroupIDCanBeUse(byte nGroupID)
        {
            if (nGroupID >= CatWalkEquipData.m_nMaxGroups)
            {
                Debug.LogError(string.Concat(new object[]
                {
                    "CatWalkEquipData CheckGroupIDCanBeUse,nGroupID > m_nMaxGroups : ",
                    nGroupID,
                    ",",
                    CatWalkEquipData.m_nMaxGroups
                }));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the role ID, then clears and drops both group collections. Because SetClothGroup
        /// kept the caller's dictionary, Clear also empties that caller's object. IsBoy, MaxGroups,
        /// the VIP table and the mall list keep their values.
        /// </summary>
        public static void ReleaseData()
        {
            CatWalkEquipData.m_nRoleID = 0u;
            if (CatWalkEquipData.m_listArrClothItem != null)
            {
                CatWalkEquipData.m_listArrClothItem.Clear();
                CatWalkEquipData.m_listArrClothItem = null;
            }
            if (CatWalkEquipData.m_dicClothItems != null)
            {
                CatWalkEquipData.m_dicClothItems.Clear();
                CatWalkEquipData.m_dicClothItems = null;
            }
        }

        public static bool IsBoy
        {
            get
            {
                return CatWalkEquipData.m_IsBoy;
            }
            set
            {
                CatWalkEquipData.m_IsBoy = value;
            }
        }

        public static uint RoleID
        {
            get
            {
                return CatWalkEquipData.m_nRoleID;
            }
            set
            {
                CatWalkEquipData.m_nRoleID = value;
            }
        }

        public static byte MaxGroups
        {
            get
            {
                return CatWalkEquipData.m_nMaxGroups;
            }
            set
            {
                CatWalkEquipData.m_nMaxGroups = value;
            }
        }

        /// <summary>
        /// Exposes the stored list itself, ordered by ascending score; it is null before
        /// SetClothGroup and after ReleaseData.
        /// </summary>
        public static List<byte> ListArrClothItem
        {
            get
            {
                return CatWalkEquipData.m_listArrClothItem;
            }
        }

        private static uint m_nRoleID = 0U;

        private static bool m_IsBoy = false;

        private static List<byte> m_listArrClothItem = null;

        /// <summary>
        /// Keyed by group ID; the ordered list holds the same IDs unless one collection was changed
        /// without the other.
        /// </summary>
        private static Dictionary<byte, CatWalkClothGridInfo> m_dicClothItems = null;

        private static byte m_nMaxGroups = 0;

        /// <summary>
        /// Keys are m_nMaxCatWalkClothCount values; each list holds VIP levels in ascending order,
        /// because the build loop counts upward.
        /// </summary>
        private static Dictionary<byte, List<ushort>> m_dicVipGridInfo = null;

        /// <summary>
        /// Starts as an empty list, but SetMallBest can replace it with any list, including null.
        /// </summary>
        private static List<CItemBase> m_listMallBest = new List<CItemBase>();
    }
}
