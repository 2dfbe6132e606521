/*
 * Drives the small chat and horn strips on a host screen and opens the full chat window. Incoming
 * chat and whisper messages only set a dirty flag chosen by channel. Every sixth frame, Update
 * redraws the flagged list and clears the flag, so a burst of messages costs one refresh.
 * SetBelongUI must run before the close message can hide the strips. The window state it sets
 * decides whether a click on the big chat button first shows the strips again or opens ui_chat.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

public class ChatUI_HSCtrl : NetMonoBehaviour
{
    [SerializeField]
    public ChatUI_ScreenList smallChatRecord;    //Small Horn窗口 
    [SerializeField]
    public ChatUI_ScreenList hornChatRecord;    //Big Horn窗口
    
    [SerializeField]
    ChatType m_ChatType;

    [SerializeField]
    GameObject m_HornObj;
    [SerializeField]
    GameObject m_ChatObj;


    /// <summary>
    /// Awake overwrites this, so m_Singletion returns the most recently awakened instance.
    /// </summary>
    private static ChatUI_HSCtrl m_Instance = null;
    public static ChatUI_HSCtrl m_Singletion { 
        get{
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        m_Instance = null;
    }

    /// <summary>
    /// Set by the network handlers and cleared in Update after the matching list is redrawn.
    /// </summary>
    bool m_NeedRefreshHorn = false; //最大喇叭窗口 刷新标识
    bool m_NeedRefreshNormal = false;//大厅聊天窗口 / 小喇叭窗口  刷新标识

    /// <summary>
    /// 窗口是否已经初始化过
    /// </summary>
    private bool m_IsWindowInit = false;
    private EChatWindowState m_ChatWindowState = EChatWindowState.SmallChat;
    private UIFlag m_BelongUIID;

    void Start () 
    {
        //监听聊天
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, OnRecvChat);
        // Whispers use the same path, mapped to the Private channel.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF, OnRecvWhisper);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Runs the refresh only on frames 6, 12, 18 and so on; every other frame returns at once.
        if (Time.frameCount % 6 != 0)
        {        
            return;
        }
        if (m_NeedRefreshNormal)
        {
            smallChatRecord.RefreshSmallWindowList();
            m_NeedRefreshNormal = false;
        }
        if (m_NeedRefreshHorn)
        {
            hornChatRecord.RefreshHornWindowList();
            m_NeedRefreshHorn = false;
        }	    
	}

    #region 截获网络聊天数据实现数据绑定到本UI显示

    void OnRecvChat(GameMsgBase pMsg)
    {
        GameMsg_S2C_Chat pAckMsg = pMsg as GameMsg_S2C_Chat;
        if (null != pAckMsg)
        {
            ShowScreenChatWindow(pAckMsg.m_nChannel);
        }
    }

    void OnRecvWhisper(GameMsgBase pMsgBase)
    {
        ShowScreenChatWindow(ChatChannel.Private);
    }

    void ShowScreenChatWindow(ChatChannel nChannel)
    {
        // World and Global mark the horn list; every other channel, including Private, marks the
        // small list.
        if (nChannel == ChatChannel.World || nChannel == ChatChannel.Global)
        {
            m_NeedRefreshHorn = true;
        }
        else
        {
            m_NeedRefreshNormal = true;
        }
    }
    #endregion

    #region 打开大聊天窗口界面

    /// <summary>
    /// 打开大聊天窗口
    /// </summary>
    void OnBigWinChatClickEvent()
    {
        // IsCanOpenBigChatWindow can change the window state as a side effect, even when it
        // returns false.
        if (IsCanOpenBigChatWindow())
        {
            //如果当前是嘉年华 （包括后台） 那么就弹出朋友聊天
            ChatWndParam wndParam = null;
            // A Fairy room or the backstage forces the DanceGroup channel and ignores the saved
            // parameter. Otherwise the saved ChatData.m_CurrentChatParam object is reused and
            // stamped below.
            if (RoomData.RoomType == CreateRoomType.Fairy || CatWalkData.IsInBackStage)
            {
                wndParam = new ChatWndParam();
                wndParam.m_Channel = ChatChannel.DanceGroup;
            }
            else if (ChatData.m_CurrentChatParam == null)
            {
                wndParam = new ChatWndParam();
                wndParam.m_Channel = ChatChannel.Current;
            }
            else
            {
                wndParam = ChatData.m_CurrentChatParam;
            }
            // Records the host UI so a later CHAT_CLOSE_BIGCHATWINDOW with this flag can match
            // m_BelongUIID.
            wndParam.m_ChatUIComeFromFlag = m_BelongUIID;
            UIMgr.ShowUISync(UIFlag.ui_chat, wndParam);
        }
    }    

    #endregion

    #region 委托监听器

    protected override void OnEnable()
    {
        base.OnEnable();
        // The close listener is registered only while the component is enabled.
        Messenger<UIFlag>.AddListener("CHAT_CLOSE_BIGCHATWINDOW", CloseThisUI);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<UIFlag>.RemoveListener("CHAT_CLOSE_BIGCHATWINDOW", CloseThisUI);
    }
    #endregion

    #region 私有方法

    /// <summary>
    /// 关闭整个聊天UI
    /// </summary>
    /// <param name="uiFlog">关闭该UI的标识</param>
    private void CloseThisUI(UIFlag uiFlog)
    {
        // Acts only after SetBelongUI and only for the owning UI. Setting the state to Button
        // makes the next big chat click show the strips again instead of opening the window.
        if (m_BelongUIID == uiFlog && m_IsWindowInit)
        {
            SetObjStatus(false);
            m_ChatWindowState = EChatWindowState.Button;
        }
    }

    /// <summary>
    /// True inside a Fairy or Lantern room while that room's guide is running.
    /// </summary>
    bool SkipNewGuide()
    {
        return IsFairyGuide() || IsLanternGuide();
    }

    bool IsFairyGuide()
    {
        return RoomData.RoomType == CreateRoomType.Fairy && DanceGroupFairyData.IsFairyRoomGuide();
    }

    bool IsLanternGuide()
    {
        return RoomData.RoomType == CreateRoomType.Lantern && LanternData.IsLanternGuiding();
    }

    #endregion

    #region 公共方法

    /// <summary>
    /// 界面初始化调用 主界面获取小喇叭数据
    /// </summary>
    public void Init()
    {
        //那聊天数据初始化小喇叭
        smallChatRecord.RefreshSmallWindowList();
        // Redraws both lists at once instead of waiting for the dirty flags.
        hornChatRecord.RefreshHornWindowList();
    }

    /// <summary>
    /// 初始化本聊天界面
    /// </summary>
    /// <param name="windowState">窗口状态</param>
    /// <param name="uiFlag">聊天界面从哪个界面打开</param>
    public void SetBelongUI(bool isShow, EChatWindowState windowState, UIFlag uiFlag)
    {
        // Lets CloseThisUI take effect from now on.
        m_IsWindowInit = true;
        SetObjStatus(isShow);
        m_ChatWindowState = windowState;
        m_BelongUIID = uiFlag;
    }

    private void SetObjStatus(bool isShow)
    {
        if (m_HornObj != null)
        {
            m_HornObj.SetActive(isShow);
        }
        if (m_ChatObj != null)
        {
            m_ChatObj.SetActive(isShow);
        }
    }

    /// <summary>
    /// 是否可以打开大聊天窗口
    /// </summary>
    private bool IsCanOpenBigChatWindow()
    {
        bool canOpen = false;
        // From Button, a click broadcasts with true, shows the strips, moves to SmallChat and
        // returns false. From SmallChat it returns true. Any other state returns false.
        if (m_ChatWindowState == EChatWindowState.Button)
        {
            Messenger<bool>.Broadcast("RECOMPENSTATEMOVE", true);
            SetObjStatus(true);
            m_ChatWindowState = EChatWindowState.SmallChat;
        }
        else if (m_ChatWindowState == EChatWindowState.SmallChat)
        {
            canOpen = true;
            if (m_IsWindowInit)
            {
                m_ChatWindowState = EChatWindowState.SmallChat; //当前就显示小聊天窗口
            }
        }
        return canOpen;
    }

    #endregion
}
