/*
 * Holds one announcement as public fields with no logic. Only m_hasRead and m_listIcon have
 * starting values (false and an empty list), and other code fills in the rest.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Common
{
    #region 公告数据

    /// <summary>
    /// 公告信息
    /// </summary>
    public class CAnnounceInfo
    {
        public byte m_nIndex;
        public int m_nAnnounceID;
        public byte m_nAnnounceType;
        public string m_strAnnounceTitle;
        public string m_strAnnounceContent;
        public string m_strDate;
        public bool m_hasRead = false;
        public List<string> m_listIcon = new List<string>();
        public ActivityStyle m_ActivityStyle;//轮播样式
        public byte m_nHyperlinkType;//超链接类型
    }

    #endregion
}
