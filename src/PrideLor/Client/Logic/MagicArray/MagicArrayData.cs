/*
 * Static store for the magic arrays and their exchange shop, filled by MagicArrayLogic. Lookups
 * scan the list for a matching m_nIndex. UpdateCDTime lowers each positive free-call countdown by
 * the time passed in, and HasFreeCall reports when any countdown has reached zero.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;

namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// The magic arrays on offer with their free-call countdowns (seconds of game time), and the
    /// exchange shop's coin, price and goods.
    /// </summary>
    public class MagicArrayData
    {
        public static List<MagicArrayInfo> m_ListMagicArray = new List<MagicArrayInfo>();
        public static byte m_nExchangeMoneyType = 0;
        public static int m_nExchangeMoneyCount = 0;
        public static uint m_nExchangeItemID = 0;
        public static List<MagicArrayExchangeInfo> m_ListExchangeInfo = new List<MagicArrayExchangeInfo>();

        public static bool IsOpen
        {
            get { return m_ListMagicArray.Count > 0; }
        }

        public static bool IsSingleData
        {
            get { return m_ListMagicArray.Count == 1; }
        }

        /// <summary>
        /// Returns the first match, or null when no array has that index.
        /// </summary>
        public static MagicArrayInfo GetMagicArrayInfoByIndex(ushort index)
        {
            for (int i = 0; i < m_ListMagicArray.Count; i++)
            {
                if (m_ListMagicArray[i].m_nIndex == index)
                {
                    return m_ListMagicArray[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Falls back to 0 on an empty list, and 0 can also be a real index, so a 0 result alone
        /// does not show the list holds an array.
        /// </summary>
        public static ushort GetDefaultShowMagicIndex()
        {
            return m_ListMagicArray.Count > 0 ? m_ListMagicArray[0].m_nIndex : (ushort)0;
        }

        public static List<MagicArrayExchangeInfo> GetExchangListBytePage(int page, int count)
        {
            List<MagicArrayExchangeInfo> list = new List<MagicArrayExchangeInfo>();
            // Pages start at 0. Page 1 with count 6 copies items 6 to 11, fewer on the last page,
            // and none past the end.
            for (int i = page * count; i < m_ListExchangeInfo.Count && i < (page + 1) * count; i++)
            {
                list.Add(m_ListExchangeInfo[i]);
            }
            return list;
        }

        public static bool HasFreeCall()
        {
            for (int i = 0; i < m_ListMagicArray.Count; i++)
            {
                // A countdown at or below zero means a free call is ready; UpdateCDTime can leave
                // one slightly negative, for example 0.5 less 0.7 gives -0.2.
                if (m_ListMagicArray[i].m_nFreeChanceCD <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static void UpdateCDTime(float deltaTime)
        {
            for (int i = 0; i < m_ListMagicArray.Count; i++)
            {
                // Only positive countdowns are lowered, so one at 0 or below stays as it is.
                if (m_ListMagicArray[i].m_nFreeChanceCD > 0)
                {
                    m_ListMagicArray[i].m_nFreeChanceCD -= deltaTime;
                }
            }
        }
    }
}
