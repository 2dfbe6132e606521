/*
 * Turns chat-related server messages into updates of the shared ChatData state. RegistNetMessage
 * binds each message type to one handler. Every handler casts the incoming GameMsgBase to its
 * concrete type and drops the message when the cast yields null. Received chats, and the echo of
 * the player's own private messages, are stored through ChatData.AddChat; private messages from
 * others also raise a MsgBoxData entry. The remaining handlers copy server-sent settings into
 * ChatData: auto-speech intervals, chat skins, keywords and emoji timings.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;

using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Loading;
using System;

public class ChatLogic : BaseLogic
{
    public ChatLogic(NetMsgObserver netObserver) : base(netObserver) { }
    /// <summary>
    /// Factory with the signature used to build a BaseLogic from a NetMsgObserver; it only wraps
    /// the constructor.
    /// </summary>
    public static BaseLogic CreateLogic(NetMsgObserver NetObserver)
    {
        return new ChatLogic(NetObserver);
    }

    public override void RegistNetMessage()
    {
        // The base registrations run first, then each chat message type is bound to its handler.
        base.RegistNetMessage();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, OnRecvChat);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF, OnChatPrivToSelf);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncAutoChatInfo, OnSyncAutoChatInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AutoChatResponse, OnAutoSpeechResponse);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeChatSkin, OnChangeChatSkin);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncChatSkinStatus, OnSyncChatSkinStatus);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendChatQuestInfo, OnSyncChatKeyword);  
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HeadEmojiConfig, OnGetEmojiConfigRes);
    }

    /// <summary>
    /// Handles the server's echo of a private message the main player sent, and stores it as a
    /// ChatInfo so it appears in the sender's own history. Anything but a Success result is
    /// dropped. If there is no main player, an error is logged and the entry is still stored with
    /// its sender fields left at their defaults.
    /// </summary>
    void OnChatPrivToSelf(GameMsgBase pMsgBase)
    {        
        GameMsg_S2C_Chat_Private2Self rawMsg = pMsgBase as GameMsg_S2C_Chat_Private2Self;
        if (rawMsg == null || rawMsg.m_Res != ChatPrivate2SelfRes.Success)
        {
            return;
        }
        // 记录单个聊天消息
        ChatInfo info = new ChatInfo();
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            PlayerAttr attr = player.RoleAttr;
            if (attr != null)
            {
                info.Channel = ChatChannel.Private;
                info.SkinId = ChatData.GetCurSkin(ChatChannel.Private);
                info.SendRoleId = attr.RoleID;// 发送者 ID
                info.SendRoleName = attr.RoleName;// 发送者姓名
            }
        }
        else
        {
            UnityEngine.Debug.LogError("ChatLogic.OnChatPrivToSelf, gtMainPlayer is null!");
        }

        // Channel is set again here so the entry is Private even when the main-player branch was
        // skipped.
        info.Channel = ChatChannel.Private;
        info.RecRoleId = rawMsg.m_nReceiverRoleId; // 接收者 ID
        info.RecRoleName = rawMsg.m_StrReceirveName; // 接收者姓名
        info.m_bIsVIP = rawMsg.m_ReceiverIsVIP; // 是否为VIP
        // The receiver's VIP level and title ID arrive as shorts and pass through Short2UShort
        // before being stored.
        info.m_nVIPLevel = CommonFunc.Short2UShort(rawMsg.m_nReceiverVIPLevel); //VIP等级
        info.ClickSex = rawMsg.m_ReceiverSex;
        info.Txt = rawMsg.m_StrText;
        info.m_nIsVoice = rawMsg.m_IsVoiceChat;
        info.m_TitleID = CommonFunc.Short2UShort(rawMsg.m_nReceiverTitleID);
        info.ExtraType = 1;

        ChatData.AddChat(info);
    }

    void OnRecvChat(GameMsgBase pMsgBase)
    {
        GameMsg_S2C_Chat rawMsg = pMsgBase as GameMsg_S2C_Chat;
        if (rawMsg == null)
            return;

        // Every received chat is stored first, whatever its channel; only the private-channel case
        // below does extra work.
        ChatData.AddChat(rawMsg);

        if (rawMsg.m_nChannel == ChatChannel.Private)// 私聊
        {
            UInt32 theRoleId = rawMsg.m_nSenderRoleID;
            // A private message counts as incoming only when the sender is not the main player.
            // Sender ID 0 or an empty display name also skips the message-box entry, so such a
            // message exists only in ChatData.
            if (theRoleId != CommonLogicData.MainPlayerID)
            {
                // 获取显示名字
                string showName = FriendData.GetFriendDisplayName(theRoleId, rawMsg.m_strSenderName);
                if (theRoleId != 0u && !string.IsNullOrEmpty(showName))
                {
                    ChatWndParam param = new ChatWndParam();
                    param.m_RoleId = theRoleId;
                    param.m_Name = showName;
                    param.m_Channel = rawMsg.m_nChannel;
                    // 显示消息盒子
                    MsgBoxData.AddMsg(MsgBoxInfoType.Chat, UIFlag.ui_chat, param, showName);
                }
            }
        }

    }

    void OnAutoSpeechResponse(GameMsgBase msg)
    {
        GameMsg_S2C_AutoSpeechResponse RealMsg = msg as GameMsg_S2C_AutoSpeechResponse;
        if (RealMsg != null)
        {
            // On success one auto-speech is marked complete; on failure SendAutoInfo is called
            // again with the result of ItemExistChecking(32002).
            if (RealMsg.m_bSendSuc)
            {
                ChatData.CompleteOneSpeech();
            }
            else
            {
                ChatData.SendAutoInfo(CommonLogic.ItemExistChecking(32002));
            }
        }
    }

    void OnSyncAutoChatInfo(GameMsgBase msg)
    {
        GameMsg_S2C_SyncAutoChatInfo RealMsg = msg as GameMsg_S2C_SyncAutoChatInfo;
        if (RealMsg != null)
        {
            ChatData.SetAutoSpeechInfo(RealMsg.m_nAutoSpeechSendSpace, RealMsg.m_nAutoSpeechDoneSpace);
        }
    }

    void OnChangeChatSkin(GameMsgBase Msg)
    {
        GameMsg_S2C_ChangeChatSkin realMsg = Msg as GameMsg_S2C_ChangeChatSkin;
        // Skin changes are applied only for a Success result, and the channel's skin is then
        // recorded with status Using.
        if (realMsg != null && realMsg.m_nRes == ChatChangeSkinRes.Success)
        {
            ChatData.RefreshUsingSkin(realMsg.m_nChannel, realMsg.m_nSkinId, ChatSkinStatus.Using);
        }
    }

    void OnSyncChatSkinStatus(GameMsgBase Msg)
    {
        GameMsg_S2C_SyncChatSkinStatus realMsg = Msg as GameMsg_S2C_SyncChatSkinStatus;
        if (realMsg != null)
        {
            ChatData.RefreshSkinStatus(realMsg.m_StatusDic);
        }
    }

    void OnSyncChatKeyword(GameMsgBase Msg)
    {
        GameMSG_S2C_SyncChatKeyword rawMsg = Msg as GameMSG_S2C_SyncChatKeyword;
        if (rawMsg != null)
        {
            ChatData.SyncKeywords(rawMsg.m_Keywords);
        }
    }

    void OnGetEmojiConfigRes(GameMsgBase Msg)
    {
        GameMSG_S2C_HeadEmojiConfig rawMsg = Msg as GameMSG_S2C_HeadEmojiConfig;
        if (rawMsg != null)
        {
            // Both values are scaled by 0.001 before storing, so a server value of 1500 becomes
            // 1.5.
            ChatData.s_EmojiCoolDownTime = rawMsg.m_CoolDownTime * 0.001f;
            ChatData.s_EmojiShowTime = rawMsg.m_ShowTime * 0.001f;
        }
    }
}
