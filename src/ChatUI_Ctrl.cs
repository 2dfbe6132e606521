/*
 * Drives the large chat window: it picks which channel is shown, which channel outgoing text goes
 * to, and who a private message is for, then sends chat packets and keeps a short list of recent
 * messages. Incoming chat reaches it as "Chat_Refresh" messenger events, which only set a flag;
 * Update rebuilds the list from ChatData at most once every six frames. OnShowWnd must run with a
 * ChatWndParam first, because the send paths read m_CurChatData for names and role ids. Voice
 * recording and playback share m_IsOpenVoice and m_CurContentItem, and background music is paused
 * or resumed around playback. The class also handles friend-list refreshes and several room-entry
 * failure replies that can arrive while the window is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Logic.Chat;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Data;
using PrideLor.Client.Network.Lantern;
/**
 * 
 * 大聊天窗口控制
 * 
 * */

public class ChatUI_Ctrl : UIWnd
{
    #region 单键对象

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Singletion is null whenever no instance is alive.
    /// </summary>
    private static ChatUI_Ctrl m_Singletion = null;
    public static ChatUI_Ctrl Singletion { get { return m_Singletion; } }

    public override UIFlag UIID
    {
        get { return UIFlag.ui_chat; }
    }

    #endregion 单键对象

    #region Inspector参数
    [SerializeField]
    private ChatUI_MotionCtrl chatUI_MotionCtrl;

    [SerializeField]
    private UIInput m_TxtInput;

    [SerializeField]
    private UILabel m_PrivateNameLabel;

    /// <summary>
    /// Largest width the private name prefix may take; ParsePrivateName gets it as maxWidth and
    /// cuts the name with "..." when the name is wider.
    /// </summary>
    [SerializeField]
    private int m_PrivateNameLength = 110;

    [SerializeField]
    private ChatUI_ScreenList m_NormalChatList;

    [SerializeField]
    private UILabel channelLabel;

    [SerializeField]
    private PlayMakerFSM pFSMChannelBtn;

    [SerializeField]
    private UIImageButton m_BtnChannel;

    [SerializeField]
    private UICheckboxExtern complexCheckBox;

    [SerializeField]
    private UICheckboxExtern m_DanceGroupCheckBox;

    [SerializeField]
    private UICheckboxExtern m_PrivateCheckBox;

    [SerializeField]
    private UICheckboxExtern myFriendCheckBox;

    [SerializeField]
    private FriendUI_OptionList optionSocial;

    [SerializeField]
    private FriendUI_OptionList optionChat;

    [SerializeField]
    private ChatUI_PlayerList chatUI_PlayerList;

    [SerializeField]
    private ChatUI_VoiceCtrl m_VoiceRecord;

    [SerializeField]
    private UISprite m_InputBackground;

    [SerializeField]
    private UILabel m_InputLabel;

    /// <summary>
    /// Input background x scale and label line width used when the input is shown at its ordinary
    /// size; SencInputState picks these when its argument is true.
    /// </summary>
    [SerializeField]
    private float m_OrgBackLength;
    [SerializeField]
    private int m_OrgLabelLength;

    [SerializeField]
    private ChatUI_BrushCtrl m_BrushCtrl;
    /// <summary>
    /// Input background x scale and label line width used for the other input size; SencInputState
    /// picks these when its argument is false, for example on the World channel.
    /// </summary>
    [SerializeField]
    private float m_HornBackLength;
    [SerializeField]
    private int m_HornLabelLength;

    [SerializeField]
    private UIPanel m_bigWindowPanel;
    /// <summary>
    /// Clip range and position of the chat panel, taken in Awake; ResetBigWindowPanel puts them
    /// back each time the shown channel changes.
    /// </summary>
    Vector4 m_Range = Vector4.zero;
    Vector2 m_Pos = Vector2.zero;

    [SerializeField]
    private Transform m_NewGuideTypeDock;
    [SerializeField]
    private Transform m_NewGuideHornDock;
    [SerializeField]
    private Transform m_NewGuideInputDock;
    [SerializeField]
    private Transform m_NewGuideSendDock;
    [SerializeField]
    private Transform m_NewGuideCloseDock;

    [SerializeField]
    private GameObject m_GoChooseSkinBtn;

    [SerializeField]
    private ChatUI_SkinCtrl m_SkinList;

    #endregion Inspector参数

    #region 成员寄存器

    private ChatWndParam m_CurChatData = null;
    /// <summary>
    /// The send channel and the shown channel are separate, so the list can show All while text
    /// still goes to World.
    /// </summary>
    private ChatChannel m_CurSendChannel = ChatChannel.World;
    private ChatChannel m_CurScreenChannel = ChatChannel.World;

    private FriendType m_curFriendType = FriendType.None;
    [SerializeField]
    private FriendUI_Notes m_FriendUINotes;

    /// <summary>
    /// Line width and x position of the input label, taken in Awake; ChangeSendInput works from
    /// these when it moves the label for a private name and when it restores the label.
    /// </summary>
    private int m_txtOrgLineWidth = 0;
    private float m_TxtOrgPoxX = 0f;

    /// <summary>
    /// Set by ShowChatContent and cleared by RefreshChatList, so a burst of incoming messages leads
    /// to only one rebuild.
    /// </summary>
    private bool m_NeedRefresh = false;
    /// <summary>
    /// Position in ChatData.RecentChatList that the next "last chat" press will copy; -1 means
    /// there is nothing to recall.
    /// </summary>
    private int m_RecentChatIndex = -1;

    private bool m_IsOpenVoice = false;
    /// <summary>
    /// Chat item whose voice is playing now, or null; PlayVoice compares its VoiceUrl to decide
    /// whether a press starts, switches or stops playback.
    /// </summary>
    private IChatVoiceHander m_CurContentItem;
    /// <summary>
    /// Length in seconds as reported by the voice callback, kept as a string; OnCaptureUrl parses
    /// it and adds it to the outgoing voice content.
    /// </summary>
    private string m_VoiceSec = string.Empty;

    private bool m_ShowSendGuideArrow = false;
    private bool m_ShowInputGuideArrow = false;
    private bool m_ShowCloseGuideArrow = false;

    /// <summary>
    /// True only when the main player's style is Room, WeddingOut or Amusement at the time the
    /// window is shown; it decides the input size for the Current channel and is passed to the
    /// voice recorder.
    /// </summary>
    private bool m_bCanVoiceInCurChannel = false;

    [SerializeField]
    private CreatePrefab m_PrefabInput;

    private GlobInputCtrl m_InputCtrl;

    /// <summary>
    /// Creates the input dialog from the prefab on first use. If creation fails it logs an error
    /// and returns null, and because the field stays null the next access tries again.
    /// </summary>
    private GlobInputCtrl InputCtrl
    {
        get
        {
            if(m_InputCtrl == null && m_PrefabInput != null)
            {
                m_InputCtrl = m_PrefabInput.CreateItemPrefab<GlobInputCtrl>();
                if (m_InputCtrl == null)
                {
                    Debug.LogError("ChatUI_Ctrl.InputCtrl.get CreateItemPrefab<GlobInputCtrl> fail");
                }
            }

            return m_InputCtrl;
        }
    }

    [SerializeField]
    private ChatUI_Menu m_Menu;
    [SerializeField]
    private UIImageButton m_ChatButton;

    #endregion 成员寄存器

    #region MonoBehaviour方法

    /// <summary>
    /// Takes the panel and input label layout before any channel switch changes them, so later
    /// restores have true starting values.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (m_bigWindowPanel != null)
        {
            m_Range = m_bigWindowPanel.clipRange;
            m_Pos = m_bigWindowPanel.cachedTransform.localPosition;
        }
        if (m_TxtInput != null)
        {
            UILabel lab = m_TxtInput.label;
            if (lab != null)
            {
                m_txtOrgLineWidth = lab.lineWidth;
                m_TxtOrgPoxX = lab.cachedTransform.localPosition.x;
            }
        }
        m_Singletion = this;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Auto-speech state is written out as the window is destroyed, and the singleton is
        // cleared after that.
        ChatData.SaveAutoSpeech();
        m_Singletion = null;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // These listeners follow enable and disable, so a hidden window neither queues refreshes
        // nor handles big-horn sends.
        Messenger<ChatInfo>.AddListener("Chat_Refresh", ShowChatContent);
        Messenger<string>.AddListener("Chat_SendBigHornMsg", SendBigHornChatMsg);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<ChatInfo>.RemoveListener("Chat_Refresh", ShowChatContent);
        Messenger<string>.RemoveListener("Chat_SendBigHornMsg", SendBigHornChatMsg);
    }

    /// <summary>
    /// Network and voice callbacks are registered once, in Start, rather than in OnEnable, so they
    /// stay registered while the window is disabled.
    /// </summary>
    void Start()
    {
        //聊天网络消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, OnRecvChat);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF, OnRecvWhisper);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListSuc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotityHasBeenAccepted, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateFriendInfo, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedFriend, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedBlackList, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, OnTempPlayerFail);
        //断开连接
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Disconnect, OnDisconnect);
        //跟随进房间需要输入密码
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowRequirePwd, OnFriendFollowRequirePwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowFail, OnFriendFollowFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterAmuseRoomFail, OnEnterAmuseRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail, OnTryEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomFail, OnEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternRoomFail, OnEnterLanternRoomFail);

        //语音聊天事件
        PCommonLogic.RegisterMessageCallback(OnCaptureUrl);
        PCommonLogic.RegisterMessageCallback(OnCaptureSec);
        PCommonLogic.RegisterMessageCallback(OnPlayVoiceEnd);
        PCommonLogic.RegisterMessageCallback(OnRecordEnd);
    }

    /// <summary>
    /// Runs on one frame in six. If ten messages arrive between frames 1 and 5, the list is rebuilt
    /// once on frame 6 and not ten times.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 6 == 0)
        {
            if (m_NeedRefresh)
            {
                RefreshChatList();
            }
        }
    }

    // 更新聊天界面显示
    private void RefreshChatList()
    {
        // Only the newest 20 entries for the shown channel are requested from ChatData.
        m_NormalChatList.RefreshChatList(ChatData.GetChatsBigWindow(m_CurScreenChannel, 20));
        m_NeedRefresh = false;
    }
    #endregion MonoBehaviour方法

    #region 成员方法
    /// <summary>
    /// Resets voice, emoticon, option and skin popups, then applies the channel from the
    /// ChatWndParam. When that channel is Private it shows the friend's display name; when it is
    /// DanceGroup it uses the dance filter; any other channel uses the combined filter. A checkbox
    /// that is already checked has its handler called directly, so the view is rebuilt even though
    /// the check state does not change. A null ExData only logs an error, which leaves
    /// m_CurChatData as it was.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        // Voice capability is worked out before m_VoiceRecord.Init below, which receives it.
        m_bCanVoiceInCurChannel = false;
        PlayerBase pPlayer = CommonLogicData.MainPlayer;
        if (pPlayer != null)
        {
            m_bCanVoiceInCurChannel = CanVoiceInCur(pPlayer.CurrentStyle);
        }
        SwitchToVoiceState(false);
        if (chatUI_MotionCtrl != null)
        {
            chatUI_MotionCtrl.ShowEmoticon(false);
        }

        if (optionSocial != null)
            optionSocial.HideObject();

        if (optionChat != null)
            optionChat.HideObject();

        if (m_SkinList != null)
            m_SkinList.HideObject();

        if (m_FriendUINotes != null)
            m_FriendUINotes.setActiveFalse();

        if (wndData != null && wndData.ExData != null)
        {
            m_CurChatData = (ChatWndParam)wndData.ExData;
            // A param with a fixed channel turns off the channel picker, and the back-to-chat
            // button is enabled only when the param names a window the chat was opened from.
            m_BtnChannel.isEnabled = !m_CurChatData.m_NeedFixedChannel;
            m_ChatButton.isEnabled = !(m_CurChatData.m_ChatUIComeFromFlag == UIFlag.none);
            if (m_CurChatData.m_Channel != ChatChannel.Private)
            {
                ChangeSendInput(m_CurChatData.m_Channel, null);
                SetSendInputState(m_CurChatData.m_Channel);

                if (m_CurChatData.m_Channel == ChatChannel.DanceGroup)
                {
                    if (!m_DanceGroupCheckBox.isChecked)
                    {
                        m_DanceGroupCheckBox.CheckedGradually = true;
                    }
                    else
                    {
                        OnScreenDanceChannel(true);
                    }
                }
                else
                {
                    if (!complexCheckBox.isChecked)
                    {
                        complexCheckBox.CheckedGradually = true;
                    }
                    else
                    {
                        OnScreenComplexChannel(true);
                    }
                }
            }
            else
            {
                channelLabel.text = SystemTips.GetTipsContent("Chat_SiLiao");
                ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(m_CurChatData.m_RoleId, m_CurChatData.m_Name));
                SetSendInputState(ChatChannel.Private);
                if (!m_PrivateCheckBox.isChecked)
                {
                    m_PrivateCheckBox.CheckedGradually = true;
                }
                else
                {
                    OnScreenPrivateChannel(true);
                }
            }
        }
        else
        {
            Debug.LogError("ChatWndParam can not be null.");
        }

        // The friend tab is always put back on the friend list when the window opens;
        // CheckedInstantly is used here where the channel boxes use CheckedGradually.
        if (!myFriendCheckBox.isChecked)
        {
            myFriendCheckBox.CheckedInstantly = true;
        }
        else
        {
            OnFriendCheckEvent(true);
        }
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.Init(m_CurSendChannel, m_bCanVoiceInCurChannel);
        }

        // The skin picker is only offered for World, the big-horn channel.
        if (m_CurSendChannel == ChatChannel.World)
        {
            ShowChooseSkinBtn(true);
        }
        else
        {
            ShowChooseSkinBtn(false);
        }

        InitAuto();

        if (m_Menu != null)
        {
            m_Menu.Init();
        }

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Returns true for exactly three player styles, Room, WeddingOut and Amusement, and false for
    /// every other style.
    /// </summary>
    private bool CanVoiceInCur(PlayerStyleType type)
    {
        if(type == PlayerStyleType.Room ||
            type == PlayerStyleType.WeddingOut ||
            type == PlayerStyleType.Amusement)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears typed text and stops any voice playback, which also restores music volume, before the
    /// base class hides the window.
    /// </summary>
    public override void OnHideWnd()
    {
        m_TxtInput.text = string.Empty;
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.OnHideUI();
        }
        ResetVoice();
        base.OnHideWnd();
    }

    /// <summary>
    /// Opens the chat option popup at trans for the clicked sender. The popup is always tagged
    /// ChatContent, whatever value type holds.
    /// </summary>
    public void ShowChatFriendInfo(FriendInfo info, FriendType type, Transform trans)
    {
        if (optionChat != null)
        {
            optionChat.m_CurSelFriend = info;
            optionChat.m_CurSelFriendType = FriendType.ChatContent;
            optionChat.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add, OptionType.Forbid }, trans);
        }
    }

    /// <summary>
    /// 接收公聊消息，专门用来检测是否为《大喇叭消息》，并更新大喇叭入口图块
    /// </summary>
    /// <param name="pMsgBase"></param>
    private void OnRecvChat(GameMsgBase pMsgBase)
    {
        // Private chat asks the server again for the chat-mate list, so the side list picks up new
        // partners. World chat updates the horn hint, and any other channel is ignored.
        GameMsg_S2C_Chat pMsg = pMsgBase as GameMsg_S2C_Chat;
        if (pMsg != null)
        {
            if (pMsg.m_nChannel == ChatChannel.Private)
            {
                RequesGetTempPlayers(FriendTempType.ChatMate);
            }
            else if (pMsg.m_nChannel == ChatChannel.World)
            {
                m_BrushCtrl.RefreshHornHint();
            }
        }
    }

    private void OnRecvWhisper(GameMsgBase pMsgBase)
    {
        RequesGetTempPlayers(FriendTempType.ChatMate);
    }

    /// <summary>
    /// Each friend-change reply rebuilds the side list, but only if the friend-list tab is the one
    /// showing.
    /// </summary>
    private void OnUpdateFriendResult(GameMsgBase pGameMsg)
    {
        UpdateRecordList(FriendType.FriendList);
    }

    /// <summary>
    /// The list type in the reply decides which tab is refreshed; list types other than ChatMate
    /// and PlayMate are ignored.
    /// </summary>
    private void OnTempPlayerSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc pPacket = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoSuc;
        if (pPacket != null)
        {
            switch ((FriendTempType)pPacket.m_nListType)
            {
                case FriendTempType.ChatMate:
                    UpdateRecordList(FriendType.ChatFriend);
                    break;
                case FriendTempType.PlayMate:
                    UpdateRecordList(FriendType.PlayerMate);
                    break;
            }
        }
    }

    /// <summary>
    /// A failed reply refreshes the same tab as a successful one, so the list is redrawn from
    /// whatever data is held locally.
    /// </summary>
    private void OnTempPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoFail pPacket = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoFail;
        if (pPacket != null)
        {
            switch ((FriendTempType)pPacket.m_nListType)
            {
                case FriendTempType.ChatMate:
                    UpdateRecordList(FriendType.ChatFriend);
                    break;
                case FriendTempType.PlayMate:
                    UpdateRecordList(FriendType.PlayerMate);
                    break;
            }
        }
    }

    /// <summary>
    /// 更新最近对象排布
    /// </summary>
    /// <param name="fType"></param>
    public void UpdateRecordList(FriendType fType)
    {
        if (m_curFriendType == fType && chatUI_PlayerList != null)
        {
            chatUI_PlayerList.InitList(m_curFriendType);
        }
    }

    private void OnSubBackBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Emoticons cannot be opened while the voice input is showing.
    /// </summary>
    private void OnSubmitEmotionButton()
    {
        if (m_IsOpenVoice)
        {
            return;
        }

        if (chatUI_MotionCtrl != null)
        {
            chatUI_MotionCtrl.ShowEmoticon(true);
        }
        else
        {
            Debug.LogError("Can not find ChatUI_MotionCtrl script!");
        }
    }

    private void OnCleanChatClickEvent()
    {
        // The confirmation names the shown channel, and CleanChatContent runs only when the player
        // answers yes.
        string content = SystemTips.GetTipsContent("Chat_CleanupTip", string.Empty, GetScreenChannelTips(m_CurScreenChannel));
        TipsBoxMgr.ShowYesNoTipsBox(content, CleanChatContent, null);
    }

    /// <summary>
    /// Code 7, when small, adds "#7#" to the input box to be sent with the text; any other kind is
    /// sent at once as its own message with the large-emotion flag set.
    /// </summary>
    public void SetEmotionCode(short code)
    {
        if(ChatDataMgr.GetEmoticonType(code) == ChatEmoticonType.Small)
        {
            m_TxtInput.gameObject.SendMessage("Append", "#" + code + "#", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendChatMsg("#" + code + "#", false, true);
        }
    }

    /// <summary>
    /// Goes back through the recent list, newest first, and wraps around. With three entries and
    /// the index at 2 it shows entry 2, then 1, then 0, then wraps to 2. An empty list leaves the
    /// index at -1, so nothing happens.
    /// </summary>
    private void OnSubmitLastChatButton()
    {
        if (!m_IsOpenVoice)
        {
            List<RecentChatInfo> recentMsg = ChatData.RecentChatList;
            if (recentMsg != null)
            {
                if (m_RecentChatIndex < recentMsg.Count && m_RecentChatIndex >= 0)
                {
                    m_TxtInput.text = recentMsg[m_RecentChatIndex].m_Text;
                    m_RecentChatIndex--;
                    if (m_RecentChatIndex <= -1)
                    {
                        m_RecentChatIndex = recentMsg.Count - 1;
                    }
                }
            }
            else
            {
                Debug.Log("The recent of messages is null!");
            }
        }
    }

    /// <summary>
    /// The item checks run before the empty-text check, so on Global or World a missing item gives
    /// the buy prompt even for empty text. The item id checked is the one passed to OnGotoMallCart
    /// if the player chooses to buy.
    /// </summary>
    private void SendChatMsg(string sendText, bool isVoice, bool isBigEmotion)
    {
        if (m_CurSendChannel == ChatChannel.Global)
        {
            if (!CommonLogic.ItemExistChecking(32001u))
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoSmallSpeaker"), SystemTips.GetTipsContent("All_Buy")
                    , OnGotoMallCart, 32001u, null, null);
                return;
            }
        }
        else if (m_CurSendChannel == ChatChannel.World)
        {
            if (!CommonLogic.ItemExistChecking(32002u))
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoBigSpeaker"), SystemTips.GetTipsContent("All_Buy")
                    , OnGotoMallCart, 32002u, null, null);
                return;
            }
        }

        uint nRecvID = 0;
        string RecvRoleName = string.Empty;
        if (string.IsNullOrEmpty(sendText))
        {
            ChatData.AddChatHint(ChatChannel.Hint, SystemTips.GetTipsContent("Chat_EmptyChat"));
            return;
        }

        // A receiver id is used only on the Private channel; every other channel sends 0 as the
        // receiver and the stored name.
        if (m_CurChatData != null && m_CurSendChannel == ChatChannel.Private)
        {
            nRecvID = m_CurChatData.m_RoleId;
            RecvRoleName = m_CurChatData.m_Name;
        }
        else
        {
            nRecvID = 0;
            RecvRoleName = m_CurChatData.m_Name;
        }

        SendChatMsg(sendText, nRecvID, RecvRoleName, m_CurSendChannel, isVoice, isBigEmotion);
    }

    //发送大喇叭消息
    private void SendBigHornChatMsg(string sendText)
    {
        if (!CommonLogic.ItemExistChecking(32002u))
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoBigSpeaker"), SystemTips.GetTipsContent("All_Buy")
                , OnGotoMallCart, 32002u, null, null);
            return;
        }


        uint nRecvID = 0;
        string RecvRoleName = m_CurChatData.m_Name;
        if (string.IsNullOrEmpty(sendText))
        {
            ChatData.AddChatHint(ChatChannel.Hint, SystemTips.GetTipsContent("Chat_EmptyChat"));
            return;
        }

        SendChatMsg(sendText, nRecvID, RecvRoleName, ChatChannel.World, false, false);
    }

    /// <summary>
    /// The input box is cleared and its label restored after every call, including calls where
    /// SendChatMsg returned early.
    /// </summary>
    private void OnSendBtnSubmit()
    {
        if (!m_IsOpenVoice)
        {
            SendChatMsg(m_TxtInput.text, false, false);
            // Clear input after sending
            m_TxtInput.text = string.Empty;
            m_TxtInput.gameObject.SendMessage("RestoreLabel", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// idObj is the boxed uint passed to the tips box, and it is unboxed back to uint to open the
    /// cart with that one item.
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        uint id = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.Goods, new List<uint>() { id });
    }

    /// <summary>
    /// 发送聊天消息
    /// </summary>
    /// <param name="str">文本内容</param>
    /// <param name="nRecvID">接收者ID, 私聊频道使用</param>
    /// <param name="nChannel">通道ID</param>
    private void SendChatMsg(string str, uint nRecvID, string RecvRoleName, ChatChannel nChannel, bool isVoice, bool isLargeEmotion)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        // Only channel bytes 1 through 7 are sent; anything else, including the All value used as
        // a display filter, is dropped without notice.
        if ((byte)nChannel == 0 || (byte)nChannel >= 8)
        {
            return;
        }

        GameMsg_C2S_Chat pMsg = new GameMsg_C2S_Chat();
        pMsg.SetInfo(nRecvID, (byte)nChannel, str, isVoice, isLargeEmotion);
        // Voice messages are kept out of the recent list, so "last chat" never recalls a voice
        // url.
        if (!isVoice)
        {
            AddRecentChatList(str, nChannel, nRecvID, RecvRoleName);
        }
        NetworkMgr.SendMsg(pMsg);

        // 聊天内容缓存
        ChatData.m_CurrentChatParam = new ChatWndParam()
        {
            m_Name = this.m_CurChatData.m_Name,
            m_RoleId = this.m_CurChatData.m_RoleId,
            m_Text = this.m_CurChatData.m_Text,
            m_Channel = nChannel,
        };
    }

    /// <summary>
    /// Keeps at most five entries: on a sixth send the oldest entry is removed first. The recall
    /// index is then put on the newest entry.
    /// </summary>
    private void AddRecentChatList(string str, ChatChannel nChannelID, uint nRecvID, string recvRoleName)
    {
        List<RecentChatInfo> recentMsg = ChatData.RecentChatList;
        if (recentMsg == null)
        {
            recentMsg = new List<RecentChatInfo>();
            ChatData.RecentChatList = recentMsg;
        }

        if (recentMsg.Count >= 5)
        {
            recentMsg.RemoveAt(0);
        }
        RecentChatInfo sItem = new RecentChatInfo()
        {
            m_Text = str,
            m_PrivateName = recvRoleName
        };
        if (nChannelID == ChatChannel.Private)
        {
            sItem.m_PrivateName = recvRoleName;
        }
        recentMsg.Add(sItem);

        m_RecentChatIndex = recentMsg.Count - 1;
    }

    /// <summary>
    /// IsIncludeChannel lets a combined view refresh for messages from any channel it covers, not
    /// only an exact match.
    /// </summary>
    private void ShowChatContent(ChatInfo info)
    {
        if (info != null && ChatData.IsIncludeChannel(info.Channel, m_CurScreenChannel))
        {
            m_NeedRefresh = true;
        }
    }

    /// <summary>
    /// Clears only the shown channel's cache, stops voice and empties the list; the horn strip is
    /// reset as well if one exists.
    /// </summary>
    private void CleanChatContent()
    {
        ChatData.ClearChatCache(m_CurScreenChannel);
        ResetVoice();
        m_NormalChatList.RefreshChatList(null);
        //清空大喇叭UI
        if (ChatUI_HSCtrl.m_Singletion != null)
        {
            ChatUI_HSCtrl.m_Singletion.Init();
        }
    }

    /// <summary>
    /// Each send-channel button closes the picker, sets the input layout and title, and shows the
    /// skin button only for World.
    /// </summary>
    private void OnSendBigHornChannel()
    {
        CloseChannelList();
        ChangeSendInput(ChatChannel.World, null);
        SetSendInputState(ChatChannel.World);
        ShowChooseSkinBtn(true);

    }

    private void OnSendSmallHornChannel()
    {
        CloseChannelList();
        ChangeSendInput(ChatChannel.Global, null);
        SetSendInputState(ChatChannel.Global);
        ShowChooseSkinBtn(false);
    }

    private void OnSendCurrentChannel()
    {
        CloseChannelList();
        ChangeSendInput(ChatChannel.Current, null);
        SetSendInputState(ChatChannel.Current);
        ShowChooseSkinBtn(false);
    }

    private void OnSendDanceChannel()
    {
        CloseChannelList();
        ChangeSendInput(ChatChannel.DanceGroup,null);
        SetSendInputState(ChatChannel.DanceGroup);
        ShowChooseSkinBtn(false);

    }

    /// <summary>
    /// Sends the picker's FSM the same "OnClick" event as its button, which is how the picker is
    /// closed here.
    /// </summary>
    private void CloseChannelList()
    {
        pFSMChannelBtn.Fsm.Event("OnClick");
    }

    private void OnClickCloseChannelList()
    {
        CloseChannelList();
    }

    /// <summary>
    /// Each filter handler reacts only to the checked event, so the box being unchecked does not
    /// reload the list.
    /// </summary>
    private void OnScreenComplexChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            // All stands for the combined view of all channels, as ChatData takes it.
            // GetScreenChannelTips maps it to the "all" text.
            AssembleChannelText(ChatChannel.All);
        }
    }

    private void OnScreenCurrentChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.Current);
        }
    }

    private void OnScreenHornChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.World);
        }
    }

    private void OnScreenPrivateChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.Private);
        }
    }

    private void OnScreenDanceChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.DanceGroup);
        }
    }

    /// <summary>
    /// Closes the window first, then tells the window it came from to take over, using the flag
    /// stored in m_CurChatData.
    /// </summary>
    private void OnClickChatBtn()
    {
        OnSubBackBtn();

        if (m_CurChatData != null)
        {
            Messenger<UIFlag>.Broadcast("CHAT_CLOSE_BIGCHATWINDOW", m_CurChatData.m_ChatUIComeFromFlag);
            Messenger<bool>.Broadcast("RECOMPENSTATEMOVE", false, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    #region 频道组装

    /// <summary>
    /// Sets the shown channel before loading so later ShowChatContent calls filter against it, and
    /// stops voice because the items being replaced may own the playback.
    /// </summary>
    private void AssembleChannelText(ChatChannel chatChannel)
    {
        m_CurScreenChannel = chatChannel;
        ResetVoice();
        if (m_NormalChatList != null)
        {
            List<ChatInfo> chatsCache = ChatData.GetChatsBigWindow(chatChannel, 20);
            m_NormalChatList.RefreshChatList(chatsCache);
        }
    }
    #endregion 频道组装

    /// <summary>
    /// 当与一个朋友对话时， 对话点名时调用本函数
    /// </summary>
    /// <param name="param"></param>
    public void SetInputText(ChatWndParam param)
    {
        if (m_CurChatData == null)
        {
            m_CurChatData = new ChatWndParam();
        }
        m_CurChatData.m_RoleId = param.m_RoleId;
        m_CurChatData.m_Name = param.m_Name;
        m_CurChatData.m_Channel = ChatChannel.Private;
        ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(m_CurChatData.m_RoleId, m_CurChatData.m_Name));
        SetSendInputState(ChatChannel.Private);
        m_TxtInput.selected = true;
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.Init(ChatChannel.Private, m_bCanVoiceInCurChannel);
        }

        bool voiceOpen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice);
        SencInputState(!voiceOpen);
    }

    private void OnFriendCheckEvent(bool isChecked)
    {
        if (isChecked && chatUI_PlayerList != null)
        {
            chatUI_PlayerList.InitList(FriendType.FriendList);
            m_curFriendType = FriendType.FriendList;
        }
    }

    /// <summary>
    /// Records the tab at once, then asks the server for the list; OnTempPlayerSuc or
    /// OnTempPlayerFail redraws it when the reply comes. StartWaiting is given both reply types.
    /// </summary>
    private void OnPlayerMateCheckEvent(bool isChecked)
    {
        if (isChecked && chatUI_PlayerList != null)
        {
            m_curFriendType = FriendType.PlayerMate;
            GameMsg_C2S_GetTempListPlayerOnlineInfo GetListInfo = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
            GetListInfo.m_nListType = (byte)FriendTempType.PlayMate;
            NetworkMgr.SendMsg(GetListInfo);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
                                    GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
        }
    }

    private void OnChatMateCheckEvent(bool isChecked)
    {
        if (isChecked && chatUI_PlayerList != null)
        {
            m_curFriendType = FriendType.ChatFriend;
            GameMsg_C2S_GetTempListPlayerOnlineInfo GetListInfo = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
            GetListInfo.m_nListType = (byte)FriendTempType.ChatMate;
            NetworkMgr.SendMsg(GetListInfo);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
                                    GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
        }
    }

    //通信用
    private void RequesGetTempPlayers(FriendTempType sType)
    {
        GameMsg_C2S_GetTempListPlayerOnlineInfo GetListInfo = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
        GetListInfo.m_nListType = (byte)sType;
        NetworkMgr.SendMsg(GetListInfo);
    }

    /// <summary>
    /// Sets the title and the send channel. The recall index goes back to the newest recent entry,
    /// so "last chat" always starts from the latest message after a channel change.
    /// </summary>
    private void SetSendInputState(ChatChannel nChannel)
    {
        string presentTitle = "Chat_DangQian";
        switch (nChannel)
        {
            case ChatChannel.World:
                presentTitle = "Chat_DaLaba";
                break;
            case ChatChannel.Global:
                presentTitle = "Chat_XiaoLaba";
                break;
            case ChatChannel.Current:
                presentTitle = "Chat_DangQian";
                break;
            case ChatChannel.Private:
                presentTitle = "Chat_SiLiao";
                ShowChooseSkinBtn(false);
                break;
            case ChatChannel.DanceGroup:
                presentTitle = "Chat_Dance";
                break;
            default:
                break;
        }

        channelLabel.text = SystemTips.GetTipsContent(presentTitle);
        m_CurSendChannel = nChannel;

        List<RecentChatInfo> recentMsg = ChatData.RecentChatList;
        if (recentMsg != null)
        {
            m_RecentChatIndex = recentMsg.Count - 1;
        }
        else
        {
            m_RecentChatIndex = -1;
        }
    }

    /// <summary>
    /// For Private the name prefix is measured and the input label is narrowed and moved right by
    /// the same width. For example, with a line width of 300 and a prefix of 60, the label becomes
    /// 240 wide and starts 60 further right. Other channels restore the values taken in Awake and
    /// hide the prefix. The input size then depends on the channel: Global uses the ordinary size,
    /// World the other size, Current depends on voice capability, and any other channel depends on
    /// the voice switch.
    /// </summary>
    private void ChangeSendInput(ChatChannel nChannel, string privateName)
    {
        SwitchToVoiceState(false);
        if (nChannel == ChatChannel.Private)
        {
            if (!m_PrivateNameLabel.gameObject.activeSelf)
            {
                m_PrivateNameLabel.gameObject.SetActive(true);
            }

            Transform privateTrans = m_PrivateNameLabel.cachedTransform;
            Transform textTrans = m_TxtInput.label.cachedTransform;
            float addWidth = 0;
            m_PrivateNameLabel.text = ParsePrivateName(privateName, SystemTips.GetTipsContent("All_Colon"), m_PrivateNameLength, privateTrans.localScale.x, out addWidth);
            m_TxtInput.label.lineWidth = m_txtOrgLineWidth - (int)addWidth;
            m_TxtInput.ResetLabelPosX(m_TxtOrgPoxX + addWidth);
            Vector3 pos = textTrans.localPosition;
            textTrans.localPosition = new Vector3(m_TxtOrgPoxX + addWidth, pos.y, pos.z);
        }
        else
        {
            Transform privateTrans = m_TxtInput.label.cachedTransform;
            Vector3 pos = privateTrans.localPosition;
            m_TxtInput.label.lineWidth = m_txtOrgLineWidth;
            m_TxtInput.ResetLabelPosX(m_TxtOrgPoxX);
            privateTrans.localPosition = new Vector3(m_TxtOrgPoxX, pos.y, pos.z);
            if (m_PrivateNameLabel.gameObject.activeSelf)
            {
                m_PrivateNameLabel.gameObject.SetActive(false);
            }
        }

        if (nChannel == ChatChannel.Global || nChannel == ChatChannel.Current)
        {
            if (nChannel == ChatChannel.Current)
            {
                SencInputState(!m_bCanVoiceInCurChannel);
            }
            else
            {
                SencInputState(true);
            }
        }
        else if (nChannel == ChatChannel.World)
        {
            SencInputState(false);
        }
        else
        {
            bool voiceOpen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice);
            SencInputState(!voiceOpen);
        }
    }

    /// <summary>
    /// Gives the channel name used in the clean-up confirmation. Channels without a case, Global
    /// among them, fall back to the Current text.
    /// </summary>
    private string GetScreenChannelTips(ChatChannel nChannel)
    {
        string tipsId = "Chat_DangQian";
        switch (nChannel)
        {
            case ChatChannel.World:
                tipsId = "Chat_Laba";
                break;
            case ChatChannel.Current:
                tipsId = "Chat_DangQian";
                break;
            case ChatChannel.Private:
                tipsId = "Chat_SiLiao";
                break;
            case ChatChannel.DanceGroup:
                tipsId = "Chat_Dance";
                break;
            case ChatChannel.All:
                tipsId = "Chat_Quanbu";
                break;
            default:
                break;
        }

        return SystemTips.GetTipsContent(tipsId);
    }

    /// <summary>
    /// Switching between voice and text input is ignored while a recording is in progress.
    /// </summary>
    private void OnVoiceChatButton()
    {
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }
        SwitchToVoiceState(true);
    }

    private void OnTextChatButton()
    {
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }
        SwitchToVoiceState(false);
    }

    /// <summary>
    /// The text input is hidden only when the voice recorder exists, but m_IsOpenVoice is set
    /// either way and blocks the text actions.
    /// </summary>
    private void SwitchToVoiceState(bool inVoice)
    {
        m_IsOpenVoice = inVoice;
        
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.SetVoiceRecord(inVoice);
            m_TxtInput.gameObject.SetActive(!inVoice);
        }

    }
    void OnCaptureUrl(string voice_url)
    {
        // 停止录音时候恢复音乐
        ResumeMusic();

        int realSec = 0;
        int.TryParse(m_VoiceSec, out realSec);
        if (realSec <= 0)
        {
            string tips = SystemTips.GetTipsContent("Chat_TooShortVoice");
            PCommonLogic.ShowToast(tips);
            return;
        }

        string sendContent = "@12345@" + voice_url + "&voiceSecond=" + m_VoiceSec;
        SendChatMsg(sendContent, true, false);

    }

    void OnCaptureSec(string voice_sec)
    {
        m_VoiceSec = voice_sec;
    }

    private void StopAllVoice()
    {
        if (m_NormalChatList != null)
        {
            m_NormalChatList.StopAllVoice();
        }
    }

    /// <summary>
    /// Does nothing while recording. When nothing is playing, the item starts and music pauses. A
    /// second press on the same url stops it and resumes music. An item with a different url takes
    /// over playback, and music stays paused.
    /// </summary>
    public void PlayVoice(IChatVoiceHander item)
    {
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }

        StopAllVoice();
        PSpeechLogic.PlaySpeech(item.VoiceUrl);

        if (m_CurContentItem == null)
        {
            m_CurContentItem = item;
            m_CurContentItem.StartPlayVoice();
            PauseMusic();
        }
        else if (m_CurContentItem.VoiceUrl.Equals(item.VoiceUrl))
        {
            m_CurContentItem.StopPlayVoice();
            m_CurContentItem = null;
            ResumeMusic();
        }
        else
        {
            m_CurContentItem = item;
            m_CurContentItem.StartPlayVoice();
            PauseMusic();
        }
    }

    /// <summary>
    /// Stops every item's voice state and forgets the current item; PlaySpeech is called with its
    /// url first if there was one.
    /// </summary>
    public void StopVoice()
    {
        StopAllVoice();
        if (m_CurContentItem != null)
        {
            PSpeechLogic.PlaySpeech(m_CurContentItem.VoiceUrl);
        }
        m_CurContentItem = null;
    }

    /// <summary>
    /// A toast is shown only for items whose AutoStop is set, and the current item is cleared in
    /// every case.
    /// </summary>
    void OnPlayVoiceEnd(string s)
    {
        StopAllVoice();

        ResumeMusic();
        //如果是语音自动终止的要提示
        if (m_CurContentItem != null && m_CurContentItem.AutoStop)
        {
            string tips = SystemTips.GetTipsContent("Chat_PlayVoiceEnd");
            PCommonLogic.ShowToast(tips);
        }
        m_CurContentItem = null;
    }

    /// <summary>
    /// Playback is stopped on disconnect so no item stays in its playing state.
    /// </summary>
    void OnDisconnect(GameMsgBase msg)
    {
        ResetVoice();
    }

    void OnRecordEnd(string maxRecordTime)
    {
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.OnRecordAutoEnd(maxRecordTime);
        }
    }

    /// <summary>
    /// Pauses the media player and sets to zero every scene event audio source that has a clip.
    /// FindObjectsOfType searches the whole scene on each call.
    /// </summary>
    public void PauseMusic()
    {
        MediaPlayerMgr.Pause();
        SceneEventItem[] ones = (SceneEventItem[])GameObject.FindObjectsOfType(typeof(SceneEventItem));
        for (int i = 0; i < ones.Length; i++)
        {
            AudioSource source = ones[i].audio;
            if (source != null && source.clip != null)
            {
                source.volume = 0;
            }
        }
    }

    /// <summary>
    /// Resumes the media player and sets those same sources to volume 1, whatever their volume was
    /// before the pause.
    /// </summary>
    public void ResumeMusic()
    {
        MediaPlayerMgr.Resume();
        SceneEventItem[] ones = (SceneEventItem[])GameObject.FindObjectsOfType(typeof(SceneEventItem));
        for (int i = 0; i < ones.Length; i++)
        {
            AudioSource source = ones[i].audio;
            if (source != null && source.clip != null)
            {
                source.volume = 1;
            }
        }
    }

    /// <summary>
    /// Picks the ordinary or the other input size, then takes the printed width of the visible
    /// private name off the label. With an ordinary width of 400 and a name printing 50 wide at
    /// scale 1.2, the offset is ceil(60) = 60 and the label width becomes 340.
    /// </summary>
    private void SencInputState(bool otherActive)
    {
        int offsetLength = 0;
        if (m_PrivateNameLabel.gameObject.activeSelf)
        {
            offsetLength = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_PrivateNameLabel.text, false, UIFont.SymbolStyle.None).x * m_PrivateNameLabel.cachedTransform.localScale.x);
        }
        if(otherActive)
        {

            Vector3 s1 = m_InputBackground.cachedTransform.localScale;
            s1.x = m_OrgBackLength;
            m_InputBackground.cachedTransform.localScale = s1;
            m_InputLabel.lineWidth = m_OrgLabelLength - offsetLength;
            
        }else
        {
            Vector3 s1 = m_InputBackground.cachedTransform.localScale;
            s1.x = m_HornBackLength;
            m_InputBackground.cachedTransform.localScale = s1;
            m_InputLabel.lineWidth = m_HornLabelLength - offsetLength;
        }
        
    }

    private void ResetVoice()
    {
        StopVoice();
        ResumeMusic();
    }

    /// <summary>
    /// Returns name plus after when both fit in maxWidth. If not, it starts from the widths of
    /// after and "..." and adds characters until the next one would go over, returning that prefix
    /// with "..." and after. realWidth gives the width used, which ChangeSendInput moves the input
    /// by.
    /// </summary>
    private string ParsePrivateName(string name, string after, float maxWidth, float fontWidth, out float realWidth)
    {
        float afterWidth = GlobalFunc.GetStringWidth(after, fontWidth);
        realWidth = afterWidth + GlobalFunc.GetStringWidth(name, fontWidth);
        if (realWidth <= maxWidth)
        {
            return name + after;
        }

        float dots = GlobalFunc.GetStringWidth("...", fontWidth);
        realWidth = afterWidth + dots;
        int index = 0;
        float charWidth = 0;
        for (; index < name.Length; index++)
        {
            charWidth = GlobalFunc.GetStringWidth(name[index].ToString(), fontWidth);
            if (realWidth + charWidth > maxWidth)
            {
                break;
            }

            realWidth = realWidth + charWidth;
        }

        return name.Substring(0, index) + "..." + after;
    }

    private void InitAuto()
    {
        // Auto-speech is loaded from file only when it is still in its Stop state. It always
        // starts paused when the window opens.
        if (ChatData.CurrentState == AutoSpeechState.Stop)
        {
            PlayerBase pPlayer = CommonLogicData.MainPlayer;
            if (pPlayer != null && pPlayer.RoleAttr != null)
            {
                ChatData.ReadAutoSpeechFromFlie(pPlayer.RoleAttr.RoleID);
            }
            if (ChatData.AutoSpeechAvailable)
            {
                ChatData.PauseAutoSpeech();
            }
        }
        // Runs whatever state ChatData ended in, so the horn controls always match the auto-speech
        // state.
        m_BrushCtrl.SetAutoUIState();
    }

    /// <summary>
    /// Restores the clip range and position taken in Awake, so a new channel view does not keep the
    /// old scroll offset.
    /// </summary>
    private void ResetBigWindowPanel()
    {
        if (m_bigWindowPanel != null)
        {
            m_bigWindowPanel.clipRange = m_Range;
            m_bigWindowPanel.cachedTransform.localPosition = m_Pos;
        }
    }
    public void ShowChooseSkinBtn(bool chooseSkin)
    {
        if (chooseSkin)
        {
                m_GoChooseSkinBtn.SetActive(true);
        }else
        {
                m_GoChooseSkinBtn.SetActive(false);
        }
    }
    private void OnClickSkinBtn()
    {
        if(m_SkinList != null)
        {
            m_SkinList.ShowSkin(ChatChannel.World);
        }else
        {
            Debug.LogError("ChatUI_HornTypeCtrl.OnClickSkinBtn m_HornTypeList can not be null");
        }
    }

    #region 接收服务器消息

    /// <summary>
    /// The follow target's role id is stored with the input dialog and comes back to OnInputPwd as
    /// its data argument.
    /// </summary>
    void OnFriendFollowRequirePwd(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowRequirePwd res = Msg as GameMsg_S2C_FriendFollowRequirePwd;
        if (res != null)
        {
            if(InputCtrl != null)
            {
                InputCtrl.Title = SystemTips.GetTipsContent("Fri_PasswordTitle");
                InputCtrl.Explain = SystemTips.GetTipsContent("All_Password");
                InputCtrl.Hint = SystemTips.GetTipsContent("Fri_PasswordHint");
                InputCtrl.IsPassword = false;
                InputCtrl.IsShow = false;
                InputCtrl.ShowInput(OnInputPwd, res.m_nFollowRoleId);
            }
        }
        else
        {
            Debug.LogError("ChatUI_Ctrl.OnFriendFollowRequirePwd res can not null be null");
        }
    }

    void OnFriendFollowFail(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowFail  res = Msg as GameMsg_S2C_FriendFollowFail;
        if(res != null)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_nError.ToString()), null);
        }
    }

    // 创建灯笼房间失败
    void OnCreateRoomFail(GameMsgBase Msg)
    {
        // This failure box, and the lantern one below, is skipped when the window before this one
        // was the lobby.
        if(PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_CreateRoomFail res = Msg as GameMsg_S2C_CreateRoomFail;
            if (res != null)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError), null);
            }
        }
    }

    // 进入娱乐房间失败
    void OnEnterAmuseRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementRoomFail pPacket = msg as GameMsg_S2C_EnterAmusementRoomFail;
        if (pPacket != null)
        {
            string warning = SystemTips.GetTipsContent(pPacket.m_strError);
            TipsBoxMgr.ShowOKTipsBox(warning, null);
        }
    }

    // 尝试进入婚礼门口失败
    void OnTryEnterWeddingRoomFail(GameMsgBase Msg)
    {
        GameMsg_S2C_TryEnterWeddingRoomFail res = Msg as GameMsg_S2C_TryEnterWeddingRoomFail;
        if (res != null)
        {
            string errorInfo = SystemTips.GetTipsContent(res.m_strError);
            // No box is shown for the WRT_DANCING error type; every other error type shows the tip
            // text.
            if (res.m_ErrorType != (byte)WeddingRoomErrorType.WRT_DANCING)
            {
                TipsBoxMgr.ShowOKTipsBox(errorInfo, null);
            }
        }
    }

    // 进入婚礼失败
    void OnEnterWeddingRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomFail pPacket = msg as GameMsg_S2C_EnterWeddingRoomFail;
        if (pPacket != null)
        {
            string warning = SystemTips.GetTipsContent(pPacket.m_strError);
            TipsBoxMgr.ShowOKTipsBox(warning, null);
        }
    }

    // 进入灯笼房间失败
    void OnEnterLanternRoomFail(GameMsgBase msg)
    {
        if(PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_EnterLanternRoomFail pPacket = msg as GameMsg_S2C_EnterLanternRoomFail;
            if (pPacket != null)
            {
                // The tip key is built from the error number; error type 3 looks up
                // "EnterLanternRoomFail_3".
                string warning = SystemTips.GetTipsContent("EnterLanternRoomFail_" + pPacket.m_nErrorType);
                TipsBoxMgr.ShowOKTipsBox(warning, null);
            }
        }
    }

    /// <summary>
    /// An empty password shows a warning and leaves the dialog as it is. Otherwise the dialog is
    /// hidden and the password is sent with the role id that was stored when the dialog was shown.
    /// </summary>
    void OnInputPwd(string strPwd, object data)
    {
        if(string.IsNullOrEmpty(strPwd))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_Follow_Empty_Pwd"), null);
        }
        else
        {
            if (InputCtrl != null)
                InputCtrl.IsShow = false;

            FriendData.SendFriendFollowEnterRoomMsg(strPwd, (uint)data);
        }
    }
    #endregion

    #endregion 成员方法
}
