using System.Collections.Generic;

namespace PrideLor.Client.Data.HeadBorder
{
    /// <summary>
    /// Head border table.
    /// </summary>
    public class CHeadBorderDataMgr : StaticDataMgrBase
    {
        private Dictionary<ushort, string> m_HeadBorderSrcDic = new Dictionary<ushort, string>();
        private Dictionary<ushort, CHeadBorderInfo> m_PhotoBoxDic = new Dictionary<ushort, CHeadBorderInfo>();

        /// <summary>
        /// The texture of a head border; empty for an unknown border.
        /// </summary>
        public string GetHeadBoderSrcNameByID(ushort headBorderID)
        {
            string name = null;
            return m_HeadBorderSrcDic.TryGetValue(headBorderID, out name) ? name : string.Empty;
        }

        /// <summary>
        /// Whether an icon is the texture of a head border.
        /// </summary>
        public bool IsHeadBorder(string iconName)
        {
            return !string.IsNullOrEmpty(iconName) && m_HeadBorderSrcDic.ContainsValue(iconName);
        }

        /// <summary>
        /// Null for an unknown head border.
        /// </summary>
        public CHeadBorderInfo GetPhotoBoxInfoByID(ushort photoBoxID)
        {
            CHeadBorderInfo info = null;
            m_PhotoBoxDic.TryGetValue(photoBoxID, out info);
            return info;
        }
    }
}
