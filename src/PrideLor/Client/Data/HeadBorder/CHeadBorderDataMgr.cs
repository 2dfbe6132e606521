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
        private List<CHeadBorderTabInfo> m_TabInfoList = new List<CHeadBorderTabInfo>();

        /// <summary>
        /// A head border of the table, with the texture that a photo wearing it shows.
        /// </summary>
        public void AddHeadBorder(CHeadBorderInfo info, string srcName)
        {
            m_PhotoBoxDic[info.PhotoBoxID] = info;
            m_HeadBorderSrcDic[info.PhotoBoxID] = srcName;
        }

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

        /// <summary>
        /// The tabs of the head-border screen, in table order.
        /// </summary>
        public List<CHeadBorderTabInfo> GetTabInfoList()
        {
            return m_TabInfoList;
        }

        /// <summary>
        /// The head borders listed under a tab, in table order.
        /// </summary>
        public List<CHeadBorderInfo> GetPhotoBoxListByTabID(ushort tabID)
        {
            List<CHeadBorderInfo> list = new List<CHeadBorderInfo>();
            foreach (CHeadBorderInfo info in m_PhotoBoxDic.Values)
            {
                if (info.TabID == tabID)
                {
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// The tab page (4 tabs a page on the screen) that shows a border's tab; 0 for an unknown border.
        /// </summary>
        public int GetPageByPhotoBoxID(ushort photoBoxID)
        {
            CHeadBorderInfo info = GetPhotoBoxInfoByID(photoBoxID);
            int index = info == null ? -1 : m_TabInfoList.FindIndex(t => t.TabID == info.TabID);
            return index < 0 ? 0 : index / 4;
        }

        /// <summary>
        /// The first tab of a page of countPerPage tabs; 0 where the page has none.
        /// </summary>
        public uint GetDefaultTabID(int page, int countPerPage)
        {
            int index = page * countPerPage;
            return (index >= 0 && index < m_TabInfoList.Count) ? m_TabInfoList[index].TabID : 0u;
        }
    }
}
