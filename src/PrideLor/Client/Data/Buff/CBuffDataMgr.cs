using System.Collections.Generic;

namespace PrideLor.Client.Data.Buff
{
    /// <summary>
    /// The buff tabs in table order.
    /// </summary>
    public class CBuffDataMgr : StaticDataMgrBase
    {
        private List<CBuffTab> m_BuffTabList = new List<CBuffTab>();

        public List<CBuffTab> GetBuffTabList()
        {
            return m_BuffTabList;
        }
    }
}
