using System.Collections.Generic;

namespace PrideLor.Client.Data.HeadBorder
{
    /// <summary>
    /// Head border table.
    /// </summary>
    public class CHeadBorderDataMgr : StaticDataMgrBase
    {
        private Dictionary<ushort, string> m_HeadBorderSrcDic = new Dictionary<ushort, string>();

        /// <summary>
        /// The texture of a head border; empty for an unknown border.
        /// </summary>
        public string GetHeadBoderSrcNameByID(ushort headBorderID)
        {
            string name = null;
            return m_HeadBorderSrcDic.TryGetValue(headBorderID, out name) ? name : string.Empty;
        }
    }
}
