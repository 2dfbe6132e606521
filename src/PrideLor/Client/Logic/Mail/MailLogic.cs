/*
 * Registers five mail replies and passes each on to MailData. The mailbox reply goes whole to
 * SerializeMailBox. A mail's content is added only when nResult is 0. The unread count is passed
 * through, and both stranger-mail replies write the same flag.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;

namespace PrideLor.Client.Logic.Mail
{
    /// <summary>
    /// 邮件: keeps MailData up to date. The mail screen reads MailData when its mailbox and mail
    /// replies arrive, so this logic stores them too (it is registered before any screen).
    /// </summary>
    public class MailLogic : BaseLogic
    {
        public MailLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// Returns a new instance only; handlers are attached when RegistNetMessage runs.
        /// </summary>
        public static MailLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MailLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILBOX, OnGetMailBox);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILINFO, OnGetMailInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UNREADMAIL, OnUnReadMail);
            // The two stranger-mail replies share one outcome: each writes m_IsOpenMailFlag into
            // MailData.StrangeMailFlag, and whichever arrives last wins.
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ReceiveStrangerMailFlag, OnReceiveStrangerMailFlag);
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_SetStrangerMailFlag, OnSetStrangerMailFlag);
        }

        private void OnGetMailBox(GameMsgBase msg)
        {
            GameMsg_S2C_GetMailBox res = msg as GameMsg_S2C_GetMailBox;
            if (res != null)
            {
                MailData.SerializeMailBox(res);
            }
        }

        private void OnGetMailInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetMailInfo res = msg as GameMsg_S2C_GetMailInfo;
            // With a non-zero nResult, nothing is added to MailData for that mail.
            if (res != null && res.nResult == 0)
            {
                MailData.AddMail(res.aMailInfo);
            }
        }

        private void OnUnReadMail(GameMsgBase msg)
        {
            GameMsg_S2C_UnReadMail res = msg as GameMsg_S2C_UnReadMail;
            if (res != null)
            {
                MailData.UpdateNewMailCount(res.m_nMailCount);
            }
        }

        private void OnReceiveStrangerMailFlag(GameMsgBase msg)
        {
            GameMsg_S2C_ReceiveStrangerMailFlag res = msg as GameMsg_S2C_ReceiveStrangerMailFlag;
            if (res != null)
            {
                MailData.StrangeMailFlag = res.m_IsOpenMailFlag;
            }
        }

        private void OnSetStrangerMailFlag(GameMsgBase msg)
        {
            GameMsg_S2C_SetStrangerMailFlag res = msg as GameMsg_S2C_SetStrangerMailFlag;
            if (res != null)
            {
                MailData.StrangeMailFlag = res.m_IsOpenMailFlag;
            }
        }
    }
}
