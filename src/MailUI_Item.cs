/*
 * Shows one row of the mail list: sender, title, send date, time left, unread and system-mail
 * flags, and an attachment icon, all taken from a MailBaseInfo. The row carries two checkboxes.
 * m_CheckBox selects the row, and OnClickMailItem then asks m_EventReciv for the mail's detail;
 * m_TickBox marks the row for multi-select actions, and unticking it calls back CancleTickAll.
 * MailUI_ItemList sets m_EventReciv and the radio root before filling the row.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mail;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mail;

public class MailUI_Item : DragpanelItem
{
    #region Property
    /// <summary>
    /// Selection checkbox. MailUI_ItemList gives every row the same radio root, and MailUI_Ctrl
    /// uses its state to find the open mail.
    /// </summary>
    public UICheckboxExtern MailCheckbox
    {
        get { return m_CheckBox; }
    }


    /// <summary>
    /// Reads and sets the multi-select tick; the setter only touches the box when the value
    /// actually changes.
    /// </summary>
    public bool IsTickMail
    {
        get
        {
            return m_TickBox.isChecked;
        }
        set
        {
            if (m_TickBox.isChecked != value)
            {
                m_TickBox.CheckedInstantly = value;
            }
        }
    }

    /// <summary>
    /// 0 while no mail info is set.
    /// </summary>
    public long MailID
    {
        get
        {
            long id = 0;
            if (m_MailInfo != null)
            {
                id = m_MailInfo.m_nMailID;
            }
            return id;
        }
    }

    #endregion
    #region Class Function

    /// <summary>
    /// Skipped for null and for the object already shown, so calling again with that same object
    /// does not redraw the row.
    /// </summary>
    public void SetMailItemInfo(MailBaseInfo mailInfo)
    {
        if (mailInfo != null
            && m_MailInfo != mailInfo)
        {
            m_HasRead = mailInfo.m_bRead;
            m_MailInfo = mailInfo;

            m_SenderName.text = mailInfo.m_strSenderName;
            m_Title.text = mailInfo.m_strTitle;

            // The send time is seconds since 1970, cast to int.
            System.DateTime sendDateTime = CommonFunc.GetDateTimeByInt32From1970((int)mailInfo.m_nSendTime);
            m_SendDate.text = sendDateTime.ToString("MM-dd");

            //添加过期时间
            if (mailInfo.m_nExpTime > 0)
            {
                // Time left shows the largest whole unit: days when at least one, otherwise hours,
                // otherwise "<1" hour. When m_nExpTime is 0 or less, the label is not written.
                GameTime gt = new GameTime(mailInfo.m_nExpTime);
                if (gt.Day > 0)
                {
                    m_ExpDays.text = gt.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                }
                else if (gt.Hour > 0)
                {
                    m_ExpDays.text = gt.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    m_ExpDays.text = "<1" + SystemTips.GetTipsContent("ItemBag_Hour");
                }
            }

            if (mailInfo.m_bRead == 0)//未读
            {
                m_NewIcon.gameObject.SetActive(true);
            }
            else
            {
                m_NewIcon.gameObject.SetActive(false);
            }

            // A sender ID of 0 marks system mail.
            bool isSysMail = false;
            if (m_MailInfo.m_nSenderID == 0)
            {
                isSysMail = true;
            }
            m_iconSystemFlag.gameObject.SetActive(isSysMail);

            // An item, money or bound coin each counts as an attachment.
            bool isHasAttachment = mailInfo.m_nHasItem > 0 || mailInfo.m_nMoney > 0 || mailInfo.m_BindingMB > 0;
            UIUtils.SetActive(m_Attachment, isHasAttachment);
        }
    }

    public void SetAsReaded()
    {
        m_NewIcon.gameObject.SetActive(false);
    }
    #endregion

    #region Inspector Property

    [SerializeField]
    private UILabel m_SenderName = null;

    [SerializeField]
    private UILabel m_Title = null;

    [SerializeField]
    private UILabel m_SendDate = null;

    [SerializeField]
    private UILabel m_ExpDays = null;     //邮件剩余天数

    [SerializeField]
    private UISprite m_NewIcon = null;

    [SerializeField]
    private UICheckboxExtern m_CheckBox = null;


    [SerializeField]
    private UICheckboxExtern m_TickBox = null;

    [SerializeField]
    private UISprite m_iconSystemFlag = null;

    [SerializeField]
    private GameObject m_Attachment = null;

    #endregion

    #region Class Event

    /// <summary>
    /// Reacts only to becoming checked: it asks MailUI_Ctrl for the mail detail and clears the
    /// row's unread icon.
    /// </summary>
    public void OnClickMailItem(bool isCheck)
    {
        if (isCheck)
        {
            m_EventReciv.RequestGetMailInfo(MailID);
            m_NewIcon.gameObject.SetActive(false);
        }
    }

    public void HideAttachment()
    {
        UIUtils.SetActive(m_Attachment, false);
    }

    #endregion

    #region Member Variable

    public MailUI_Ctrl m_EventReciv;

    /// <summary>
    /// Read state copied from the mail info, where 0 means unread.
    /// </summary>
    public byte m_HasRead;

    public MailBaseInfo m_MailInfo;

    #endregion

    /// <summary>
    /// Unticking any row clears the tick-all box through CancleTickAll, which leaves the other rows
    /// ticked.
    /// </summary>
    private void OnCheckedEvent(bool isTick)
    {
        if (!isTick)
        {
            //cancel tick all
            m_EventReciv.CancleTickAll();
        }
    }
}
