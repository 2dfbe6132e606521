/*
 * Drives the mailbox window. On show or refresh it requests the mailbox from the server, and
 * network handlers registered in Start then fill the row list from MailData, open a mail's title,
 * body and attachments, and apply the results of claiming attachments. The mail in the detail pane
 * is kept in m_CurrentMail: RequestGetMailInfo and OnGetMailInfo set it, and the reply, claim and
 * attachment-clearing code reads it. Multi-select actions (delete, claim all) read the ticked rows
 * from MailUI_ItemList. For system mail, tagged fragments in the body become buttons placed under
 * the text at a position estimated by SetOrgPosition.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Tips;

public class MailUI_Ctrl : UIMenuWnd
{
    #region Inspector Property

    /// <summary>
    /// Shows the number of loaded mails out of 50, written by OnGetMailListResult.
    /// </summary>
    [SerializeField]
    private UILabel         m_MailNumLabel = null;
    /// <summary>
    /// Shown only when the mailbox comes back empty, and hidden again whenever the mail detail is
    /// cleared.
    /// </summary>
    [SerializeField]
    private UILabel         m_NoMailLabel = null;

    [SerializeField]
    private UILabel         m_TitleText = null;

    [SerializeField]
    private Transform       m_TitleStatic = null;

    [SerializeField]
    private UILabel         m_ContentText = null;

    /// <summary>
    /// Container for the attachment slots and the claim button, shown only when the open mail has
    /// an item, money or bound coin.
    /// </summary>
    [SerializeField]
    private Transform       m_Additional = null;

    /// <summary>
    /// Slot for the first entry of the mail's item map; slot 1 holds bound coin and slot 2 holds
    /// money.
    /// </summary>
    [SerializeField]
    private GlobUI_GoodsItemInMail m_AdditionalItem0 = null;

    [SerializeField]
    private GlobUI_GoodsItemInMail m_AdditionalItem1 = null;

    [SerializeField]
    private GlobUI_GoodsItemInMail m_AdditionalItem2 = null;

    [SerializeField]
    private UIImageButton   m_ReplyBtn = null;

    [SerializeField]
    private UIImageButton   m_GetAdditionalBtn = null;
    
    /// <summary>
    /// Tick-all checkbox. Its collider is disabled when the mailbox is empty, and its functionName
    /// links it to OnTickAllMail.
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_TickAllMailBtn = null;

    [SerializeField]
    private MailUI_ItemList m_MailItemList = null;


    [SerializeField]
    private UIDraggablePanel m_ContentPanel = null;

    /// <summary>
    /// Prefab pooled by m_MailContentItemCache for the buttons built from tags in system mail text.
    /// </summary>
    [SerializeField]
    private GameObject m_PrefabMailContentBtn = null;

    /// <summary>
    /// Grid that is laid out again after attachment slots are toggled.
    /// </summary>
    [SerializeField]
    private UIGrid          m_MailAnnexGrid = null;
    #endregion

    #region Class Function

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return UIFlag.ui_mail;
        }
    }

    /// <summary>
    /// _InitWnd runs before the base class shows the window, so the mailbox request goes out as the
    /// window opens.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
        base.OnRefreshWnd();
    }

    /// <summary>
    /// Sends the mailbox request and waits on the reply type; the reply reaches OnGetMailListResult
    /// through the processor registered in Start. The new-mail counter is reset to 0 when the
    /// request is sent, not when the reply arrives.
    /// </summary>
    private void _InitWnd()
    {
        GameMsg_C2S_GetMailBox categoryMsg = new GameMsg_C2S_GetMailBox();
        NetworkMgr.SendMsg(categoryMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILBOX);

        MailData.UpdateNewMailCount(0);
        
    }

    /// <summary>
    /// If MailData already holds the mail, it is shown at once. Otherwise the server is asked, and
    /// OnGetMailInfo looks the ID up in MailData again when the reply comes; until then
    /// m_CurrentMail is null.
    /// </summary>
    public void RequestGetMailInfo(long mailId)
    {
        m_CurrentMail = MailData.GetMail(mailId);
        if (m_CurrentMail == null)
        {
            GameMsg_C2S_GetMailInfo msg = new GameMsg_C2S_GetMailInfo();
            msg.nMailID = mailId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILINFO);
        }
        else
        {
            ShowMailItem(m_CurrentMail);
        }
    }

	/// <summary>
	/// Cancle tick all.
	/// </summary>
	public void CancleTickAll()
	{
		// Blanking functionName while unchecking keeps the change from calling OnTickAllMail,
		// which would untick every row, so only the tick-all box clears. The name is then restored
		// so later clicks reach OnTickAllMail again. Called when a single row is unticked.
		m_TickAllMailBtn.functionName = string.Empty;
		m_TickAllMailBtn.CheckedInstantly = false;
		m_TickAllMailBtn.functionName = "OnTickAllMail";
	}
	
    #endregion

    #region Unity
    /// <summary>
    /// Registers the handlers for the replies to the mailbox list, mail detail, single claim and
    /// one-key claim requests.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILBOX, OnGetMailListResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILINFO, OnGetMailInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILITEM, OnGetMailItem);

        //注册一键领取消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AKEYTOGETMAILITEM, OnAKeyToGetItems);
    }

    /// <summary>
    ///  清空当前显示邮件
    /// </summary>
    private void ClearCurMailDetail()
    {
        // Resets the detail pane to blank, which includes hiding the empty-mailbox label and every
        // attachment slot. ShowMailItem calls it first so no slot from the previous mail stays
        // visible.
        m_NoMailLabel.gameObject.SetActive(false);

        m_TitleText.text = string.Empty;
        m_TitleText.gameObject.SetActive(false);
        m_TitleStatic.gameObject.SetActive(false);

        m_ContentText.text = string.Empty;
        m_Additional.gameObject.SetActive(false);
        m_AdditionalItem0.gameObject.SetActive(false);
        m_AdditionalItem1.gameObject.SetActive(false);
        m_AdditionalItem2.gameObject.SetActive(false);
        m_ReplyBtn.gameObject.SetActive(false);
        m_GetAdditionalBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示邮件信息
    /// </summary>
    /// <param name="mail"></param>
    private void ShowMailItem(MailInfo mail)
    {
        // The scroll position is reset before the new text goes in.
        m_ContentPanel.ResetPosition();
        ClearCurMailDetail();

        m_TitleStatic.gameObject.SetActive(true);
        m_TitleText.gameObject.SetActive(true);
        m_TitleText.text = mail.m_strTitle;

        List<IMailContentBtn> mcbList = new List<IMailContentBtn>();
        string content = mail.m_strContent;
        // A sender ID above 0 marks mail from a player. It can be replied to and its text is shown
        // as written. Other mail has its tags cut out into buttons by ParseAttachText.
        if (mail.m_nSenderID>0)
        {
            m_ReplyBtn.gameObject.SetActive(true);
        }
        else
        {
            content = ParseAttachText(content,mcbList);
        }
                        

        //修改为统一处理屏蔽发聊天信息
        content = CChatDenyMgr.FilterChatDeny(content);


        m_ContentText.text = content;
        // SetOrgPosition has to run before ShowContentBtn, which places the buttons from the
        // hyperlinkPos it computes. With mcbList empty, no button is shown.
        SetOrgPosition(content);
        ShowContentBtn(mcbList);

        // Bound coin counts as an attachment here, and each slot is shown only for its own nonzero
        // amount.
        if (mail.m_nHasItem > 0 || mail.m_nMoney > 0 || mail.m_BindingMB > 0)
        {
            m_Additional.gameObject.SetActive(true);
            m_GetAdditionalBtn.gameObject.SetActive(true);
               
            if (mail.m_BindingMB > 0)
            {
                m_AdditionalItem1.InitMbindcoin(mail.m_BindingMB);
                m_AdditionalItem1.gameObject.SetActive(true);
            }

            if (mail.m_nMoney > 0)
            {
                m_AdditionalItem2.InitMoney(mail.m_nMoney);
                m_AdditionalItem2.gameObject.SetActive(true);
            }

            // Only the first entry (index 0) has a slot; for later entries showItem stays null and
            // they are not shown.
            int index = 0;
            foreach (PrideLor.Client.Network.Mail.MailItem item in mail.m_mapItems.Values)
            {
                GlobUI_GoodsItemInMail showItem = null;
                if (index == 0)
                {
                    showItem = m_AdditionalItem0;
                }

                if (showItem != null)
                {
                    showItem.InitData(item.m_nType, item.m_nCount, item.m_nValiodTime);
                    showItem.gameObject.SetActive(true);
                }

                ++index;
            }

            // repositionNow makes the grid lay out again now that slots have been switched on.
            m_MailAnnexGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// 返回邮件列表结果
    /// </summary>
    /// <param name="pMsg"></param>
    private void OnGetMailListResult(GameMsgBase pMsg)
    {
        // The list is read from MailData, not from the message, so MailData is expected to hold
        // the mailbox by the time this reply is handled.
        List<MailBaseInfo> mailList = MailData.GetBaseMailsSorted();
        if (mailList != null && mailList.Count > 0)
        {
            m_MailItemList.InitMailItemList(mailList);
            m_TickAllMailBtn.collider.enabled = true;
        }
        else
        {
            ClearCurMailDetail();
            m_MailItemList.HideAllMailItem();
            m_NoMailLabel.gameObject.SetActive(true);

            m_TickAllMailBtn.collider.enabled = false;
        }
        // Both branches end with tick-all unchecked and OnTickAllMail(false) unticking every
        // active row.
        m_TickAllMailBtn.CheckedInstantly = false;
        OnTickAllMail(false);

        // Example: 12 mails give "12/50".
        m_MailNumLabel.text = mailList.Count.ToString() + "/" + 50.ToString();
    }

    /// <summary>
    /// Looks the mail up in MailData by the ID in the reply. If it is absent, the mail counts as
    /// deleted: a tip is shown, and closing it reloads the mailbox through OnRefreshMailBox.
    /// </summary>
    private void OnGetMailInfo(GameMsgBase msg)
    {
        GameMsg_S2C_GetMailInfo pMsg = msg as GameMsg_S2C_GetMailInfo;
        if (pMsg != null)
        {
            m_CurrentMail = MailData.GetMail(pMsg.aMailInfo.m_nMailID);
            if (m_CurrentMail != null)
            {
                ShowMailItem(m_CurrentMail);
            }
            else
            {
                //邮件被删除了
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NotExist"), OnRefreshMailBox);
            }
        }
    }

    /// <summary>
    /// Sends the same request as _InitWnd but does not reset the new-mail count.
    /// </summary>
    private void OnRefreshMailBox()
    {
        GameMsg_C2S_GetMailBox categoryMsg = new GameMsg_C2S_GetMailBox();
        NetworkMgr.SendMsg(categoryMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILBOX);
    }

    //取得邮件附件
    private void OnGetMailItem(GameMsgBase msg)
    {
        GameMsg_S2C_GetMailItem pMsg = msg as GameMsg_S2C_GetMailItem;
        if (pMsg != null)
        {
            // Result 0 means success. The open mail's attachment amounts are zeroed so that
            // neither its row nor the detail pane shows attachments any more. Any other result
            // shows the tip keyed by strErr.
            if (pMsg.nResult == 0)
            {
                if (m_CurrentMail != null)
                {
                    m_CurrentMail.m_nHasItem = 0;
                    m_CurrentMail.m_nMoney = 0;
                    m_CurrentMail.m_BindingMB = 0;

                    if (m_MailItemList != null)
                    {
                        m_MailItemList.HideAttachment(m_CurrentMail.m_nMailID);
                    }
                }
                
                m_Additional.gameObject.SetActive(false);
                m_AdditionalItem0.gameObject.SetActive(false);
                m_AdditionalItem1.gameObject.SetActive(false);
                m_AdditionalItem2.gameObject.SetActive(false);
                m_GetAdditionalBtn.gameObject.SetActive(false);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(pMsg.strErr), null);
            }
        }
    }

    /// <summary>
    /// Does the same clearing as the success branch of OnGetMailItem, except for the row icon,
    /// which RefreshTickMail hides itself.
    /// </summary>
    private void HideAttachObjects()
    {
        if (m_CurrentMail != null)
        {
            m_CurrentMail.m_nHasItem = 0;
            m_CurrentMail.m_nMoney = 0;
            m_CurrentMail.m_BindingMB = 0;
        }

        m_Additional.gameObject.SetActive(false);
        m_AdditionalItem0.gameObject.SetActive(false);
        m_AdditionalItem1.gameObject.SetActive(false);
        m_AdditionalItem2.gameObject.SetActive(false);
        m_GetAdditionalBtn.gameObject.SetActive(false);
    }
	
    #endregion

    #region Class Event

    /// <summary>
    /// Also called directly with false from OnGetMailListResult.
    /// </summary>
    private void OnTickAllMail(bool bCheck)
    {
        m_MailItemList.TickAllMail(bCheck);
    }

    /// <summary>
    /// Uses the stronger confirmation text when a ticked mail still carries an item or money. On
    /// Yes, the ID list is handed back to DoDeleteMails as an object.
    /// </summary>
    private void OnClickDeleteBtn()
    {
        List<long> lstMailId = GetTickMailId();

        if (lstMailId == null || lstMailId.Count <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NothingChosen"), null);
        }
        else if (HasItemsOrMoney())
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Mail_ConfirmDeleteAgain"), DoDeleteMails, lstMailId, null, null);
        }
        else
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Mail_ConfirmDelete"), DoDeleteMails, lstMailId, null, null);
        }
    }

    private void OnClickWriteBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_mailwriter,null);
    }

    /// <summary>
    /// Prefills the writer with the recipient ID and name from the open mail, and a title made of
    /// the Mail_ReplyTitle tip followed by the original title.
    /// </summary>
    private void OnClickReplyBtn()
    {
        if (m_CurrentMail!=null)
        {
            MailWriterParam param = new MailWriterParam();
            param.m_RoleId = m_CurrentMail.m_nSenderID;
            param.m_RoleName = m_CurrentMail.m_strSenderName;
            param.m_DefaultTitle = SystemTips.GetTipsContent("Mail_ReplyTitle") + m_CurrentMail.m_strTitle;
            UIMgr.ShowUISync(UIFlag.ui_mailwriter, param);
        }
    }

    /// <summary>
    /// Asks the server to claim the open mail's attachments; OnGetMailItem handles the reply. Does
    /// nothing when no mail is open.
    /// </summary>
    private void OnClickGetItemBtn()
    {
        if (m_CurrentMail!=null)
        {
            GameMsg_C2S_GetMailItem msg = new GameMsg_C2S_GetMailItem();
            msg.nMailID = m_CurrentMail.m_nMailID;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILITEM);
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    //选中的邮件
    private List<long> GetTickMailId()
    {
        // Only active rows that are ticked count, and null entries are logged and skipped. The
        // result is an empty list, never null.
        List<long> lstMailId = new List<long>();
        List<MailUI_Item> list = m_MailItemList.MailList;

        for (int i = 0, count = list.Count; i < count; i++)
        {
            MailUI_Item item = list[i];
            if (item != null)
            {
                if (item.gameObject.activeSelf && item.IsTickMail)
                {
                    lstMailId.Add(item.MailID);
                }
            }
            else
            {
                Debug.LogError("MailUI_Ctrl GetTickMailId failed.MailUI_Item can not be null.");
            }
        }   

        return lstMailId;
    }

    /// <summary>
    /// After a one-key claim, clears the attachment state of every active ticked row except those
    /// whose ID appears in any of the error lists in excludes; a null excludes means no exceptions.
    /// For the row whose selection checkbox is checked, HideAttachObjects clears m_CurrentMail and
    /// the detail pane; for other rows, the MailInfo in MailData is zeroed. Each handled row's icon
    /// is hidden.
    /// </summary>
    private void RefreshTickMail(Dictionary<byte, List<long>> excludes)
    {
        List<MailUI_Item> list = m_MailItemList.MailList;
        for (int i = 0, count = list.Count; i < count; i++)
        {
            MailUI_Item item = list[i];
            if (item != null)
            {
                if (item.gameObject.activeSelf && item.IsTickMail)
                {
                    bool bNext = false;
                    if (excludes != null)
                    {
                        foreach (KeyValuePair<byte, List<long>> kv in excludes)
                        {
                            if (kv.Value.Contains(item.MailID))
                            {
                                bNext = true;
                                break;
                            }
                        }
                    }

                    if (bNext)
                    {
                        continue;
                    }

                    if (item.MailCheckbox.isChecked)
                    {
                        HideAttachObjects();
                    }
                    else
                    {
                        MailInfo mail = MailData.GetMail(item.MailID);
                        if (mail != null)
                        {
                            mail.m_nHasItem = 0;
                            mail.m_nMoney = 0;
                            mail.m_BindingMB = 0;
                        }
                    }
                                      
                    item.HideAttachment();
                }
            }
        }
    }

    /// <summary>
    /// 检查选中的邮件是否有物品或系统奖励
    /// </summary>
    /// <returns></returns>
    private bool HasItemsOrMoney()
    {
        // Returns true as soon as one ticked row's mail has an item or money. Bound coin alone
        // does not count, and rows whose mail is not in MailData are skipped.
        List<MailUI_Item> list = m_MailItemList.MailList;
        for (int i = 0, count = list.Count; i < count; i++)
        {
            MailUI_Item item = list[i];
            if (item != null)
            {
                MailInfo mail = MailData.GetMail(item.MailID);
                if (mail != null)
                {
                    if (mail.m_nHasItem > 0 || mail.m_nMoney > 0)
                    {
                        if (item.IsTickMail)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("MailUI_Ctrl HasItemsOrMoney failed.MailUI_Item can not be null.");
            }
        }

        return false;
    }

    /// <summary>
    /// Unboxes the list passed through the yes/no box. The delete is sent only for a non-empty
    /// list, and no wait is started here.
    /// </summary>
    private void DoDeleteMails(object mailIdList)
    {
        List<long> lstMailId = (List<long>)mailIdList;

        GameMsg_C2S_DeleteMail cDeleteMailMsg = new GameMsg_C2S_DeleteMail();

        if (lstMailId.Count > 0)
        {
            cDeleteMailMsg.aListMailID = lstMailId;
            NetworkMgr.SendMsg(cDeleteMailMsg);
        }
    }

    #endregion
   
    #region Mail Category Msg

    // 解析附件文字
    private string ParseAttachText(string content,List<IMailContentBtn> list)
    {
        // Null or empty content is returned unchanged with a warning. The pattern matches either a
        // paired tag with its body, where \1 ties the closing name to the opening one, or a
        // self-closing tag. For "Hi <a x=1>go</a>" the match is "<a x=1>go</a>", leaving "Hi ",
        // which is trimmed to "Hi".
        if (string.IsNullOrEmpty(content))
        {
            Debug.LogWarning("MailUI_Ctrl ParseAttachText failed. content is null.");
        }
        else
        {
            try
            {
                Regex regex = new Regex(@"<(\S*?)[^>]*>.*?</\1>|<.*?/>", RegexOptions.IgnoreCase);
                MatchCollection matchs = regex.Matches(content);

                MailContentBtnFactory mailContentBtnFactory = new MailContentBtnFactory();

                foreach (Match match in matchs)
                {
                    IMailContentBtn mcb = mailContentBtnFactory.CreateMailContentBtn(match.Value);
                    if (mcb != null)
                    {
                        list.Add(mcb);
                    }

                    // Replace removes every copy of the matched text, but each later match with
                    // the same text still reaches the factory.
                    content = content.Replace(match.Value, string.Empty);
                }

                char[] charArray = { ' ', '\r', '\n', '\t' };
                content = content.TrimEnd(charArray);
            }
            catch (Exception ex)
            {
                // On an exception the error is logged, and content is returned stripped as far as
                // it got.
                Debug.LogError("MailUI_Ctrl ParseAttachText failed." + ex);
            }
        }
        
        return content;
    }

    //显示按钮
    private void ShowContentBtn(List<IMailContentBtn> list)
    {
        // The pool is created on first use under the content panel. ResetCache then frees the
        // previous mail's buttons before new ones are taken.
        if (m_MailContentItemCache == null)
        {
            m_MailContentItemCache = new ItemCache<MailContentBtnMono>(m_PrefabMailContentBtn, m_ContentPanel.transform);
        }

        m_MailContentItemCache.ResetCache();

        Vector3 pos = hyperlinkPos;
        for (int i = 0; i < list.Count; i++)
        {
            MailContentBtnMono mcb = m_MailContentItemCache.OccupyItem();
            if (mcb != null)
            {
                mcb.InitItem(list[i]);

                mcb.transform.localPosition = pos;
                // Each button sits 45 units below the previous one, starting at hyperlinkPos.
                pos.y -= 45f;
            }
        }
    }


    /// <summary>
    /// Where the first content button goes; SetOrgPosition sets it just below the estimated end of
    /// the text.
    /// </summary>
    private Vector3 hyperlinkPos = Vector3.zero;
    /// <summary>
    /// Estimates the wrapped line count. Each '\n'-separated line counts as (int)(printed width ×
    /// label x scale / lineWidth) + 1, and an empty line uses width 1. Example: width 700, scale 1
    /// and lineWidth 300 give 2 + 1 = 3 lines. The y of hyperlinkPos is the label's y minus lines ×
    /// y scale, less 50; x is 100 and z is -5.
    /// </summary>
    private void SetOrgPosition(string str)
    {
        int AllLine = 0;

        string[] LineSplit = str.Split('\n');
        for (int i = 0, length = LineSplit.Length; i < length; i++)
        {
            string strItem = LineSplit[i];
            Vector2 itemPosition = Vector2.zero;
            if (!string.IsNullOrEmpty(strItem))
            {
                itemPosition = this.m_ContentText.font.CalculatePrintedSize(strItem, m_ContentText.supportEncoding, m_ContentText.symbolStyle);
            }
            else
            {
                itemPosition = Vector2.one;
            }
            int CurLine = (int)(itemPosition.x * m_ContentText.cachedTransform.localScale.x / m_ContentText.lineWidth) + 1;
            AllLine += CurLine;
        }

        float localposy = m_ContentText.cachedTransform.localPosition.y - AllLine * m_ContentText.cachedTransform.localScale.y;

        hyperlinkPos = new Vector3(100, localposy - 50, -5);
    }
    #endregion

    #region Member Variable
    /// <summary>
    /// The mail shown in the detail pane, set from MailData by RequestGetMailInfo and
    /// OnGetMailInfo. Its attachment amounts are zeroed once they are claimed.
    /// </summary>
    private MailInfo m_CurrentMail = null;
    /// <summary>
    /// Built lazily in ShowContentBtn.
    /// </summary>
    private ItemCache<MailContentBtnMono> m_MailContentItemCache = null;

    /// <summary>
    /// Claims the attachments of every active ticked row in one request; the reply goes to
    /// OnAKeyToGetItems.
    /// </summary>
    private void OnClickAKeyToGet()
    {
        List<long> lstMailId = GetTickMailId();
        if (lstMailId == null || lstMailId.Count <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NothingChosen"), null);
        }
        else
        {
            GameMsg_C2S_AKeyToGetMailItem cGameMsg = new GameMsg_C2S_AKeyToGetMailItem();
            cGameMsg.nMailID = lstMailId;
            NetworkMgr.SendMsg(cGameMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_AKEYTOGETMAILITEM);
        }
    }

    private void OnAKeyToGetItems(GameMsgBase msg)
    {
        GameMsg_S2C_AKeyToGetMailItem pMsg = msg as GameMsg_S2C_AKeyToGetMailItem;
        if (pMsg != null)
        {
            // A null m_ErrorIDs means every mail succeeded. With errors but some rewards, the
            // partial-failure tip comes first and its OK opens the reward window with this
            // message. With errors and no rewards, key 4 as the only error key gets the
            // nothing-to-claim tip; any other set of keys gets only the partial-failure tip.
            if (pMsg.m_ErrorIDs != null)
            {
                if (pMsg.m_RewardInfoList != null)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_Partial_Failure", pMsg.TotalError), ShowRewardItems, pMsg);
                }
                else
                {
                    byte noMailExistIndex = 4;
                    if (pMsg.m_ErrorIDs.Count == 1 
                        && pMsg.m_ErrorIDs.ContainsKey(noMailExistIndex))
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_AKeyToGetNoAny"), null);
                    }
                    else
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_Partial_Failure", pMsg.TotalError), null);
                    }
                }
            }
            else
            {
                ShowRewardItems(msg);
            }
        }
    }
    /// <summary>
    /// Builds a single reward entry from bound bill (as MBCoin), money and the reward item list,
    /// casting amounts to int. The reward window opens only when at least one of these is present,
    /// and RefreshTickMail then clears the ticked rows whose IDs are not in m_ErrorIDs. Otherwise
    /// the nothing-to-claim tip is shown and the rows are left alone. It takes an object so it can
    /// also serve as the OK callback of the partial-failure tip.
    /// </summary>
    private void ShowRewardItems(object msg)
    {
        GameMsg_S2C_AKeyToGetMailItem pMsg = msg as GameMsg_S2C_AKeyToGetMailItem;
        if (pMsg != null)
        {
            string title = SystemTips.GetTipsContent("Mail_AKeyToGetTitle");
            string notation = SystemTips.GetTipsContent("Mail_AKeyToGetContent");
            byte type = (byte)GetRewardFrom.Mail;
            RewardWithVipWndParam param = new RewardWithVipWndParam(title, notation, type);

            RewardItemAndMoney item = new RewardItemAndMoney();
            bool needShow = false;
            if (pMsg.m_BindBill > 0)
            {
                needShow = true;
                item.AddNumericalReward(ItemNumerical_Type.MBCoin, (int)pMsg.m_BindBill);
            }
            if (pMsg.m_Money > 0)
            {
                needShow = true;
                item.AddNumericalReward(ItemNumerical_Type.Money, (int)pMsg.m_Money);
            }
            if ((pMsg.m_RewardInfoList != null) &&
                (pMsg.m_RewardInfoList.Count > 0))
            {
                needShow = true;
                item.m_ListRewardItems = pMsg.m_RewardInfoList;
            }

            if (needShow)
            {
                List<RewardItemAndMoney> list = new List<RewardItemAndMoney>();
                list.Add(item);
                param.SetReward(list);
                UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, param);

                RefreshTickMail(pMsg.m_ErrorIDs);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_AKeyToGetNoAny"), null);

            }
        }

    }
   #endregion
}
