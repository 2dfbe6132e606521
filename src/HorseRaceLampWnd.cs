/*
 * Window for composing a text request tied to an item, optionally naming a friend picked from a
 * friend list popup. The item arrives with the window data, and OnSubmit caps the input at
 * m_MaxInputNum characters and updates the counter. OnClickSend picks one of four tip texts
 * depending on whether a friend is chosen and whether text was entered. Only after Yes does
 * OnConfirmSend send the item's column and index with the text and wait for the reply. An error
 * code of zero closes and clears the window, and any other code shows the matching ItemError tip.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Item;
using UnityEngine;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.HorseRaceLamp;
public class HorseRaceLampWnd : UIWnd
{
    [SerializeField]
    GameObject m_PrefabFriend;
    [SerializeField]
    UILabel m_FriendName;
    [SerializeField]
    UIInput m_SendContent;
    [SerializeField]
    string m_WordCountFomat;
    [SerializeField]
    UILabel m_WordCount;
    private FriendUI_SimpleCtrl m_SimpleCtl;
    CItemBase m_ItemBase = null; 

    FriendUI_SimpleItem m_FriendUIItem;

    [SerializeField]
    int m_MaxInputNum = 40;
    [SerializeField]
    string m_SelectedNoInputTips;
    [SerializeField]
    string m_SelectedHasInputTips;
    [SerializeField]
    string m_UnSelectedNoInputTips;
    [SerializeField]
    string m_UnSelectedHasInputTips;

    string m_PrevContents;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_horseracelamp; }
    }

    void Start()
    {
        // The reply handler is registered once in Start and is used for every send.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HorseRaceLampRes, OnGetHorseRaceLampRes);
    }

    private void OnSubmit(string text)
    {
        if (m_SendContent!=null&&m_WordCount!=null)
        {
            // Truncation runs only while the input field has text, but the counter is updated
            // either way. With the default limit of 40, a 45-character entry is cut to its first
            // 40 characters and the counter is formatted with 40 and 40.
            if(!string.IsNullOrEmpty(m_SendContent.text))
            if (text.Length > m_MaxInputNum)
            {
                text = text.Substring(0, m_MaxInputNum);
                m_SendContent.text = text;
            }
            m_WordCount.text = string.Format(m_WordCountFomat, text.Length, m_MaxInputNum);
        }
	}
    public override void OnShowWnd(WndData wndData)
    {
        // Stores the item before the base window shows, so OnConfirmSend can read its column and
        // index later.
        m_ItemBase = wndData.ExData as CItemBase;
        base.OnShowWnd(wndData);
    }

    void OnClickChooseFriend()
    {
        if (m_SimpleCtl == null)
	    {
            // The friend popup is created on the first click and reused afterwards.
            m_SimpleCtl = FriendUI_SimpleCtrl.Instatiate(new Vector3(transform.localPosition.x, 10000, -10), 40, gameObject, m_PrefabFriend);    
	    }
        m_SimpleCtl.Show(gameObject);
    }

    void OnClickClose()
    {
        // Resets friend, text and counter so the next opening starts empty.
        m_PrevContents = null;
        m_FriendName.text = null;
        m_SendContent.text = null;
        m_FriendUIItem = null;
        m_WordCount.text = string.Format(m_WordCountFomat, 0, m_MaxInputNum);
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// 设置收藏玩家Simple
    /// </summary>
    /// <param name="friendUIItem"></param>
    void SetFriendSimpleItem(FriendUI_SimpleItem friendUIItem)
    {
        // The name label is filled only when friend info exists, but the item is stored either
        // way.
        if (friendUIItem.m_FriendInfo != null && m_FriendName != null)
        {
            m_FriendName.text = friendUIItem.m_FriendInfo.m_strRoleName;
        }
        m_FriendUIItem = friendUIItem;
    }

    void OnClickSend()
    {
        GameMsg_C2S_HorseRaceLampReq msg = new GameMsg_C2S_HorseRaceLampReq();
        string text = null;
        // With no text, only an OK tip is shown and nothing is sent, whether or not a friend is
        // chosen.
        if (string.IsNullOrEmpty(m_SendContent.text))
        {
            if (string.IsNullOrEmpty(m_FriendName.text))
            {
                TipsBoxMgr.ShowOKTipsBox(m_UnSelectedNoInputTips, null);
            }
            else
            {
                text = string.Format(m_SelectedNoInputTips, m_FriendName.text);
                TipsBoxMgr.ShowOKTipsBox(text, null);
            }
            return;
        }
        else
        {
            if (string.IsNullOrEmpty(m_FriendName.text))
            {
                text = string.Format(m_UnSelectedHasInputTips, m_SendContent.text);
                // Both branches with text ask Yes/No, and only Yes reaches OnConfirmSend.
                TipsBoxMgr.ShowYesNoTipsBox(text, OnConfirmSend,null);
            }
            else
            {
                text = string.Format(m_SelectedHasInputTips, m_FriendName.text, m_SendContent.text);
                TipsBoxMgr.ShowYesNoTipsBox(text, OnConfirmSend, null);
            }
        }
    }

    void OnConfirmSend()
    {
        // Sends a role id of 0 when no friend was chosen.
        NetworkMgr.SendMsg(new GameMsg_C2S_HorseRaceLampReq()
        {
            m_Content = m_SendContent.text,
            m_Column = m_ItemBase.m_nColumn,
            m_Index = m_ItemBase.m_nIndex,
            m_RoleID = (m_FriendUIItem != null) ? m_FriendUIItem.m_FriendInfo.m_nRoleID : 0,
        });
        // Waits for the matching reply type, which arrives in OnGetHorseRaceLampRes.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_HorseRaceLampRes);
    }

    void OnGetHorseRaceLampRes(GameMsgBase Msg)
    {
        GameMsg_S2C_HorseRaceLampRes resMsg = Msg as GameMsg_S2C_HorseRaceLampRes;
        if (resMsg != null)
        {
            // Zero reuses OnClickClose to clear and close; other codes are looked up as
            // "ItemError_" followed by the number.
            if (resMsg.m_Error == 0)
            {
                OnClickClose();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ItemError_" + resMsg.m_Error));
            }
        }
    }
}
