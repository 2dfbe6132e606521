using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mail;

namespace PrideLor.Client.Logic.Mail
{
    /// <summary>
    /// 邮件数据: the mailbox list and the mails read in full, as the mail screen shows them; the
    /// count of new mails; whether mail from strangers is accepted.
    /// </summary>
    public class MailData
    {
        private static XQHashtable m_BaseMails = new XQHashtable();
        private static Dictionary<long, MailInfo> m_Mails = new Dictionary<long, MailInfo>();
        private static int m_nNewMailCount = 0;

        public static bool StrangeMailFlag = false;

        public static void SerializeMailBox(GameMsg_S2C_GetMailBox msg)
        {
            m_BaseMails = msg.aMailMap;
            m_Mails.Clear();
            if (msg.aFirstMail != null)
            {
                m_Mails[msg.aFirstMail.m_nMailID] = msg.aFirstMail;
            }
        }

        public static void AddMail(MailInfo mail)
        {
            m_Mails[mail.m_nMailID] = mail;
        }

        /// <summary>
        /// A mail read in full, or null while only its list entry is known.
        /// </summary>
        public static MailInfo GetMail(long mailId)
        {
            MailInfo mail = null;
            m_Mails.TryGetValue(mailId, out mail);
            return mail;
        }

        /// <summary>
        /// The mailbox list, newest mail first.
        /// </summary>
        public static List<MailBaseInfo> GetBaseMailsSorted()
        {
            List<MailBaseInfo> mails = new List<MailBaseInfo>();
            foreach (object key in m_BaseMails.Keys)
            {
                mails.Add((MailBaseInfo)m_BaseMails[key]);
            }
            mails.Sort((a, b) => b.m_nSendTime.CompareTo(a.m_nSendTime));
            return mails;
        }

        public static void UpdateNewMailCount(int count)
        {
            m_nNewMailCount = count;
        }

        public static void ClearMailCache()
        {
            m_BaseMails = new XQHashtable();
            m_Mails.Clear();
            m_nNewMailCount = 0;
            StrangeMailFlag = false;
        }
    }
}
