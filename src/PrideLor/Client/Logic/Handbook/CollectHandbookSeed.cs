/*
 * Turns a list of item types into handbook entries by looking each one up in the static handbook
 * table, keeping the list's order and skipping types with no entry.
 */
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// The handbook entries of the clothes the player collected, in the order given.
    /// </summary>
    public class CollectHandbookSeed : IHandbookSeed
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy, so changes the caller makes to it show up in
        /// the next GetHandbookInfoList call.
        /// </summary>
        private List<uint> m_ListItemType;

        public CollectHandbookSeed(List<uint> listItemType)
        {
            m_ListItemType = listItemType;
        }

        public List<CHandbookInfo> GetHandbookInfoList()
        {
            List<CHandbookInfo> list = new List<CHandbookInfo>();
            // A null list gives an empty result rather than an exception.
            for (int i = 0; m_ListItemType != null && i < m_ListItemType.Count; i++)
            {
                CHandbookInfo info = StaticData.HandbookInfoMgr.GetHandBookInfo(m_ListItemType[i]);
                if (info != null)
                {
                    list.Add(info);
                }
            }
            return list;
        }
    }
}
