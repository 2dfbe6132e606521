using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MsgBox;
using UnityEngine;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// The entries of the message box and the info-center notices (their keys come with the role; a
    /// notice's text is cached once fetched). Everything is dropped with ClearMsgBoxCache when the
    /// connection goes. An entry added or removed tells the screens that show the count
    /// (MsgBox_NoticeMsgBox).
    /// </summary>
    public class MsgBoxData
    {
        private static List<MsgBoxInfo> s_MsgList = new List<MsgBoxInfo>();
        private static List<MsgKeyInfo> s_SnsKeyList = new List<MsgKeyInfo>();
        private static Dictionary<uint, MsgSnsInfo> s_SnsInfoDic = new Dictionary<uint, MsgSnsInfo>();

        /// <summary>
        /// The entries still in the box and the notices not yet read.
        /// </summary>
        public static int NewCountAll
        {
            get
            {
                int count = s_MsgList.Count;
                for (int i = 0; i < s_SnsKeyList.Count; ++i)
                {
                    if (!s_SnsKeyList[i].m_hasRead)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// The entries still in the box, the oldest first.
        /// </summary>
        public static List<MsgBoxInfo> MsgList
        {
            get { return s_MsgList; }
        }

        public static int SnsCount
        {
            get { return s_SnsKeyList.Count; }
        }

        public static void AddMsg(MsgBoxInfoType type, UIFlag flag, object wndData, string strTxt = "", bool bSingleBtn = false)
        {
            MsgBoxInfo info = new MsgBoxInfo();
            info.m_Type = type;
            info.m_UIFlag = flag;
            info.m_WndData = wndData;
            info.m_strTxt = strTxt;
            info.m_bSingleBtn = bSingleBtn;
            s_MsgList.Add(info);
            Messenger<int>.Broadcast("MsgBox_NoticeMsgBox", NewCountAll);
        }

        /// <summary>
        /// An entry with no screen: opening it calls strFunction on target with wndData.
        /// </summary>
        public static void AddTipMsg(MsgBoxInfoType type, string strTxt, object wndData, GameObject target, string strFunction)
        {
            AddMsg(type, UIFlag.none, wndData, strTxt);
            s_MsgList[s_MsgList.Count - 1].m_Target = target;
            s_MsgList[s_MsgList.Count - 1].m_FunctionName = strFunction;
        }

        public static void RemoveMsg(MsgBoxInfo info)
        {
            s_MsgList.Remove(info);
            Messenger<int>.Broadcast("MsgBox_NoticeMsgBox", NewCountAll);
        }

        public static bool IsInShow(UIFlag flag)
        {
            return UIMgr.IsUIShowing(flag);
        }

        /// <summary>
        /// The "Notification" block of the create-role message: a count, then the key of each
        /// notice. Only the activity (Sns) notices are listed.
        /// </summary>
        public static void SerializeMsgBoxData(NetReadBuffer dataIn)
        {
            s_SnsKeyList.Clear();
            if (dataIn == null)
            {
                return;
            }
            ushort count = dataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                MsgKeyInfo key = new MsgKeyInfo();
                key.doDecode(dataIn);
                if (key.m_nType == (byte)MsgInfoType.Sns)
                {
                    s_SnsKeyList.Add(key);
                }
            }
        }

        /// <summary>
        /// The IDs of count notices from start on; null when start is past the last one.
        /// </summary>
        public static List<uint> GetSnsListRange(int start, int count)
        {
            if (start < 0 || start >= s_SnsKeyList.Count)
            {
                return null;
            }
            List<uint> ids = new List<uint>();
            for (int i = start; i < s_SnsKeyList.Count && i < start + count; ++i)
            {
                ids.Add(s_SnsKeyList[i].m_nID);
            }
            return ids;
        }

        /// <summary>
        /// The IDs among ids whose text is not cached yet.
        /// </summary>
        public static List<uint> CheckHasSnsData(List<uint> ids)
        {
            List<uint> missing = new List<uint>();
            for (int i = 0; i < ids.Count; ++i)
            {
                if (!s_SnsInfoDic.ContainsKey(ids[i]))
                {
                    missing.Add(ids[i]);
                }
            }
            return missing;
        }

        /// <summary>
        /// Caches a notice the info center sent: its icon, its text and, when it has one, its link.
        /// </summary>
        public static void AddSnsInfo(InfoCenterTranFull notice)
        {
            MsgSnsInfo info = new MsgSnsInfo();
            info.m_StrIcon = notice.m_icon;
            info.m_strData = notice.m_strContext;
            info.m_hasLink = !string.IsNullOrEmpty(notice.m_strHref);
            info.m_strLink = notice.m_strHref;
            s_SnsInfoDic[notice.m_id] = info;
        }

        public static MsgSnsInfo GetSnsInfo(uint id)
        {
            MsgSnsInfo info = null;
            s_SnsInfoDic.TryGetValue(id, out info);
            return info;
        }

        public static bool isNewSns(uint id)
        {
            for (int i = 0; i < s_SnsKeyList.Count; ++i)
            {
                if (s_SnsKeyList[i].m_nID == id)
                {
                    return !s_SnsKeyList[i].m_hasRead;
                }
            }
            return false;
        }

        public static void ClearMsgBoxCache()
        {
            s_MsgList.Clear();
            s_SnsKeyList.Clear();
            s_SnsInfoDic.Clear();
        }
    }
}
