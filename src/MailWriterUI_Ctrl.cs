using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;
using UnityEngine;

/// <summary>
/// The mail writer: a receiver, a title and a content, sent as one mail. Opened from the mail
/// window (empty, or replying to the mail shown) and from a player's info card, which hand it the
/// receiver and the title to propose (MailWriterParam). A mail is sent to the receiver's id while
/// the name is the one handed in, else the server finds the receiver by name; a mail without a
/// receiver is refused. The window closes once the server has taken the mail.
/// </summary>
public class MailWriterUI_Ctrl : UIWnd
{
    [SerializeField]
    private UIInput m_InputReceiver;
    [SerializeField]
    private UIInput m_InputTitle;
    [SerializeField]
    private UIInput m_InputContent;

    private MailWriterParam m_Param;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_mailwriter; }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SENDMAIL, OnSendMailRes);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_Param = wndData != null ? wndData.ExData as MailWriterParam : null;
        m_InputReceiver.text = m_Param != null ? m_Param.m_RoleName : string.Empty;
        m_InputTitle.text = m_Param != null ? m_Param.m_DefaultTitle : string.Empty;
        m_InputContent.text = string.Empty;
        base.OnShowWnd(wndData);
    }

    private void OnClickSendBtn()
    {
        string receiver = m_InputReceiver.text;
        if (string.IsNullOrEmpty(receiver))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NoReceiver"));
            return;
        }

        GameMsg_C2S_SendMail msg = new GameMsg_C2S_SendMail();
        msg.nReceiverID = m_Param != null && m_Param.m_RoleName == receiver ? m_Param.m_RoleId : 0;
        msg.strReceiverName = receiver;
        msg.strTitle = m_InputTitle.text;
        msg.strContent = m_InputContent.text;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SENDMAIL);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// A refusal's text is picked by its result code: "Mail_SendFail37" for CannotSend.
    /// </summary>
    private void OnSendMailRes(GameMsgBase msg)
    {
        GameMsg_S2C_SendMail res = msg as GameMsg_S2C_SendMail;
        if (res != null)
        {
            if (res.nResult == (byte)SendMailResult.SendMailSuc)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendSuc"));
                UIMgr.CloseUI(this);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendFail" + res.nResult));
            }
        }
    }
}
