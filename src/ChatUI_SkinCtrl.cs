/*
 * Skin picker for one chat channel. ShowSkin stores the channel, preselects its current skin and
 * fills the grid, whose items call back IsChoose, IsCur and OnChooseSkin. Confirm sends a change
 * request, and the server reply handler that Start registers closes the panel on success or shows
 * an error tip.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class ChatUI_SkinCtrl : NetMonoBehaviour {
    [SerializeField]
    private OverlappedGrid m_OverlappedGrid;

    private short m_ChoosedId;
    private ChatChannel m_CurChannel;
    
    public void Start()
    {
       
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeChatSkin, OnChangeChatSkin);
    }

    public bool IsChoose(short id)
    {
        return m_ChoosedId == id;
    }

    public bool IsCur(short id)
    {
        return ChatData.IsCurSkin(m_CurChannel, id);
    }

    /// <summary>
    /// Only an actual change triggers a grid state refresh.
    /// </summary>
    public void OnChooseSkin(short id)
    {
        if (m_ChoosedId != id)
        {
            m_ChoosedId = id;
            if (m_OverlappedGrid != null)
            {
                m_OverlappedGrid.RefreshState();
            }
        }
    }

    public void ShowSkin(ChatChannel curChannel)
    {
        gameObject.SetActive(true);

        m_CurChannel = curChannel;

        m_ChoosedId = ChatData.GetCurSkin(curChannel);
        if (m_OverlappedGrid != null)
        {
            m_OverlappedGrid.RefreshGrid(StaticData.ChatDataMgr.GetSkinListByChannel(curChannel), this, null);
        }
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }

    private void OnClickCloseSkin()
    {
        gameObject.SetActive(false);
    }

    private void OnClickConfirm()
    {
        // A skin from another channel is rejected locally. Picking the current skin sends nothing
        // and leaves the panel open.
        if (StaticData.ChatDataMgr.GetSkinChannel(m_ChoosedId) == m_CurChannel)
        {
            if (m_ChoosedId != ChatData.GetCurSkin(m_CurChannel))
            {
                ChatMsgSender.SendChangeChatSkinMsg(m_CurChannel, m_ChoosedId);
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Chat_Skin_Error_InvalidParam"));
        }
    }

    private void OnChangeChatSkin(GameMsgBase Msg)
    {
        GameMsg_S2C_ChangeChatSkin msg = Msg as GameMsg_S2C_ChangeChatSkin;
        if (msg != null)
        {
            if (msg.m_nRes == ChatChangeSkinRes.Success)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // The tip key is built from the result's enum name, so each failure value needs a
                // matching tip entry.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Chat_Skin_Error_" + msg.m_nRes));
            }
        }
    }
}
