/*
 * Holds the wedding dress rows in one list and hands out that same list, so callers read and fill
 * the list the manager keeps.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Wedding dress table.
    /// </summary>
    public class CWeddingDressDataMgr : StaticDataMgrBase
    {
        private List<CWeddingDressInfo> m_WeddingDressList = new List<CWeddingDressInfo>();

        public List<CWeddingDressInfo> WeddingDressList
        {
            get { return m_WeddingDressList; }
        }
    }
}
