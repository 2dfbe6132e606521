/*
 * Shows one entry in the announcement list: its title, an unread marker and a style badge.
 * SetItemInfo stores the announcement and draws it; OnItemClick marks it read the first time it is
 * clicked, tells the server and the rest of the UI, and then forwards the announcement by name to
 * m_ControlReciv so the content can be shown.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class AnnounItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UISprite m_picNotRead; 
    [SerializeField]
    private UISprite m_HotIcon;
    [SerializeField]
    private UIButtonMessage m_AnnounceButton;
    [SerializeField]
    private UICheckboxExtern m_AnnounceRadio;

    /// <summary>
    /// Object that receives the "ShowAnnounce" message on click; the list sets it when it first
    /// builds the entry.
    /// </summary>
    public GameObject m_ControlReciv;

    /// <summary>
    /// The entry's announcement; the read flag is changed on this shared object, so other holders
    /// of it see the new state.
    /// </summary>
    private CAnnounceInfo m_AnnounceInfo;

    public UIButtonMessage AnnounceButton
    {
        get { return m_AnnounceButton; }
    }

    public UICheckboxExtern AnnounceRadio
    {
        get { return m_AnnounceRadio; }
    }

    /// <summary>
    /// 刷新图标
    /// </summary>
    public void RefreshNotReadIcon()
    {
        // Uses the stored announcement, so it has to run after SetItemInfo has set one.
        if (m_picNotRead != null)
        {
            this.m_picNotRead.gameObject.SetActive(!m_AnnounceInfo.m_hasRead);
        }
        else
        {
            Debug.LogError("ActivityItem SetActItem,  m_picNotRead can not be null.");
        }
    }

    public void SetItemInfo(CAnnounceInfo pInfo)
    {
        if (pInfo != null)
        {
            // Stored before RefreshNotReadIcon, which reads the read flag from this field.
            m_AnnounceInfo = pInfo;
            RefreshNotReadIcon();
            m_Title.text = pInfo.m_strAnnounceTitle;

            if (m_HotIcon != null)
            {
                m_HotIcon.gameObject.SetActive(true);
                // Hot, New and Limited each get their own sprite; any other style hides the badge.
                switch (m_AnnounceInfo.m_ActivityStyle)
                {
                    case ActivityStyle.Hot:
                        m_HotIcon.spriteName = "hot";
                        break;
                    case ActivityStyle.New:
                        m_HotIcon.spriteName = "new";
                        break;
                    case ActivityStyle.Limited:
                        m_HotIcon.spriteName = "xianliang";
                        break;
                    default:
                        m_HotIcon.gameObject.SetActive(false);
                        break;
                }
            }
            else
            {
                Debug.LogError("AnnounItem SetItemInfo,  m_HotIcon can not be null.");
            }
        }
        // Set even for a null pInfo, so the list's one-time setup is not repeated for this entry.
        m_HasInit = true;
    }

    /// <summary>
    /// 响应点击
    /// </summary>
    /// <param name="go"></param>
    public void OnItemClick(GameObject go)
    {
        // The read message is sent only on the first click; later clicks only forward the
        // announcement again.
        if (!m_AnnounceInfo.m_hasRead)
        {
            m_AnnounceInfo.m_hasRead = true;
            RefreshNotReadIcon();

            //发送通知--否则红点显示不刷新
            Messenger.Broadcast("ACTIVITY_CONTROL_UI_REFRESH_ANNOUN");

            // The flag is set locally first, and the server is told with the announcement's id.
            GameMsg_C2S_ReadAnnouncement reqAnounce = new GameMsg_C2S_ReadAnnouncement();
            reqAnounce.m_nID = m_AnnounceInfo.m_nAnnounceID;
            NetworkMgr.SendMsg(reqAnounce);
        }

        // SendMessage reaches the handler by name, and DontRequireReceiver keeps a missing handler
        // from raising an error.
        if (m_ControlReciv != null)
        {
            m_ControlReciv.SendMessage("ShowAnnounce", m_AnnounceInfo, SendMessageOptions.DontRequireReceiver); //"ShowAnnounce"
        }
    }
}
