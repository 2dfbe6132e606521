/*
 * Runs a friends window whose tabs show the friend list, blacklist, play mates, chat mates, nearby
 * players, a find-player panel and a friend circle, with the active tab held in m_curFriendType.
 * Start fills the nearby-player item cache once and registers the network handlers; OnShowWnd then
 * builds the password dialog, resets the panels and selects the tab given in wndData.ExData. Some
 * tab handlers draw straight from FriendData, while others send a request and wait for a server
 * reply. Reply handlers call RefreshList, which drops any type that is no longer the active tab,
 * so late replies cannot draw over another tab. Nearby players are filtered by four toggles stored
 * in PlayerSetting, and batch grouping slides the main and grouping panels with iTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

public class FriendUI_Ctrl : UIWnd
{
    /// <summary>
    /// 开关面板物体
    /// </summary>
    [SerializeField]
    private UICheckboxExtern myFriendCheckBox;  // 我的好友
    [SerializeField]
    private UICheckboxExtern blackFriendCheckBox; // 黑名单
    [SerializeField]
    private UICheckboxExtern playMateCheckBox;    // 玩过的人
    [SerializeField]
    private UICheckboxExtern chatFriendCheckBox;    // 聊过的人
    [SerializeField]
    private UICheckboxExtern m_CircleCheckBox;   // 朋友圈
    [SerializeField]
    private UICheckboxExtern nearbyPlayerCheckBox;//附近的人
    [SerializeField]
    private FriendUI_OptionList friendUI_OptionList;
    [SerializeField]
    private GameObject m_FriendListDragPanel;
    [SerializeField]
    private GameObject m_FindPlayerControl;
    [SerializeField]
    private UIInput m_FindPlayerText;
    [SerializeField]
    private UILabel m_MyRoleID;
    [SerializeField]
    private UILabel m_txtMyFriendSize;
    [SerializeField]
    private GameObject m_OtherTitle;
    [SerializeField]
    private PlayerUI_Ctrl resultUI_Ctrl;
    [SerializeField]
    private FriendUI_FitValue m_FitValue;
    /// <summary>
    /// Extra search filters (level, sex, age, constellation), shown only while the search type is
    /// Name.
    /// </summary>
    [SerializeField]
    private GameObject m_1_4chooseItems;
    [SerializeField]
    private GameObject nearbyPlayerPrefab;
    [SerializeField]
    private GameObject m_NearbyPlayers;
    [SerializeField]
    private UISimpleGrid recordNearPlayerGrid;
    /// <summary>
    /// Pool of nearby-player rows. Start creates it, and InitNearbyPlayerList also creates it if it
    /// is still null. Each rebuild calls ResetCache and then OccupyItem once per row.
    /// </summary>
    private DragpanelItemCache<NearbyPlayerUI_Item> m_ItemCache;
    [SerializeField]
    private UIDraggablePanel m_NearPlayerListDragPanel;
    /// <summary>
    /// The activeSelf state of these four sprites is the live nearby-player filter:
    /// GetNearbyPlayerList reads it directly and the OnShow* toggles write it.
    /// </summary>
    [SerializeField]
    private UISprite showFriendBG;
    [SerializeField]
    private UISprite showStrangerBG;
    [SerializeField]
    private UISprite showMenBG;
    [SerializeField]
    private UISprite showWomenBG;
    [SerializeField]
    private FriendUI_ItemList m_FriendList;
    [SerializeField]
    private Glob_HelpCtrl m_HelpCtrl;
    [SerializeField]
    private FriendCircleCtrl m_CircleCtrl;
    [SerializeField]
    private PopListPanel m_FriendTypeSelector;
    [SerializeField]
    private FriendCircle_ChangeGroups m_Grouping;
    [SerializeField]
    private FriendCircle_ChangeGroups m_BatchGrouping;
    [SerializeField]
    private GameObject m_MainUI;
    [SerializeField]
    private GameObject m_BatchGroupingUI;
    [SerializeField]
    private Transform m_TopTrans;
    [SerializeField]
    private Transform m_CenterTrans;
    [SerializeField]
    private UILabel m_GroupAndLastTimeLbl;
    [SerializeField]
    private CreatePrefab m_PrefabInput;
    /// <summary>
    /// Active tab. InitList and RefreshList return early for any other type, so each click handler
    /// sets this before it asks for a redraw.
    /// </summary>
    private FriendType m_curFriendType = FriendType.FriendList;

    /// <summary>
    /// Local positions for the batch grouping panel when it is open and when it is closed, used by
    /// GroupingUI_iTween.
    /// </summary>
    [SerializeField]
    private Vector3 m_OpenChangePos = Vector3.zero;
    [SerializeField]
    private Vector3 m_CloseChangePos = Vector3.zero;

    /// <summary>
    /// Number of times Start calls OccupyItem before ResetCache, so the nearby-player cache is
    /// filled before it is first used.
    /// </summary>
    private int nearbyPlayer_m_InitCount = 20;

    /// <summary>
    /// 互斥互锁冷却
    /// </summary>
    private bool isCoolDown = true;
    /// <summary>
    /// Password dialog that CreatePrefab rebuilds on every OnShowWnd. It stays null until the
    /// window is first shown, so a password request that arrives earlier is skipped.
    /// </summary>
    private GlobInputCtrl m_InputCtrl;
    /// <summary>
    /// 查找玩家按钮多组互斥
    /// </summary>
    public List<PlayMakerFSM> m_FSMs = new List<PlayMakerFSM>();

    /// <summary>
    /// Duration in seconds of both grouping slide tweens.
    /// </summary>
    private float m_MoveTime = 0.2f;
    /// <summary>
    /// Key into FriendData.m_FriendCallMap used to filter the friend list; 0 means all friends.
    /// OnSubmitBackBtn resets it, and GetTaskOptionsStrList may replace it.
    /// </summary>
    private int m_CurSelectCallIndex = 0;
    /// <summary>
    /// Largest number of names that GetTipsString lists before it cuts the rest off with "...".
    /// </summary>
    private int m_ShowCount=3;
    /// <summary>
    /// Set the first time the find-player tab is checked. Until then, unchecking that tab does not
    /// touch the PlayMaker search buttons.
    /// </summary>
    private bool isInitFindPlayer;
    /// <summary>
    /// Read by RefreshTitleLabel and by a successful grouping reply. That reply slides the batch
    /// panel back only when this is true, then clears it. This class never sets it to true.
    /// </summary>
    public bool IsGrouping
    {
        get;
        set;
    }
    /// <summary>
    /// Runs once per component life. Network handlers are registered here rather than in OnShowWnd,
    /// so they are added only one time.
    /// </summary>
    void Start()
    {
        m_FindPlayerText.text = string.Empty;
        // 附近玩家查找按钮状态的初始化
        if (m_ItemCache == null)
        {
            // InitNearbyPlayerList repeats this null check, so it works even if it runs before
            // Start.
            m_ItemCache = new DragpanelItemCache<NearbyPlayerUI_Item>(nearbyPlayerPrefab, recordNearPlayerGrid);
        }
        for (int i = 0; i < nearbyPlayer_m_InitCount; ++i)
        {
            m_ItemCache.OccupyItem();
        }
        RegisterNetMsg();
        m_ItemCache.ResetCache();
    }
    /// <summary>
    /// Called on every show, so m_InputCtrl always refers to the dialog created for the current
    /// opening.
    /// </summary>
    private void CreatePrefab()
    {
        m_InputCtrl = m_PrefabInput.CreateItemPrefab<GlobInputCtrl>();
    }
    public override UIFlag UIID
    {
        get { return UIFlag.ui_friend; }
    }

    /// <summary>
    /// The order matters. CreatePrefab must run before InitPasswordInput so the new dialog gets its
    /// texts. SetCurFriendTypeState must run before InitList, because InitList only draws the
    /// current type. Only the friend list and the friend circle build content here; for any other
    /// type this method only sets the tab state.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        this.CreatePrefab();
        HideFunction();
        // Opening the window clears the nearby-request cooldown, so the first nearby click after
        // showing the window always sends a request.
        isCoolDown = true;
        friendUI_OptionList.HideObject();

        UIUtils.SetActive(resultUI_Ctrl, false); // 查找玩家
        UIUtils.SetActive(m_CircleCtrl, false);  // 朋友圈
        UIUtils.SetActive(m_Grouping, false);
        UIUtils.SetActive(m_FitValue, false);

        SetHelpPanel();

        FriendType friendType = FriendType.FriendList;
        // If ExData holds anything other than a FriendType, an error is logged and the window
        // opens on the friend list.
        if (wndData != null && wndData.ExData != null)
        {
            if (wndData.ExData is FriendType)
            {
                friendType = (FriendType)wndData.ExData;
            }
            else
            {
                Debug.LogError("FriendUI_Ctrl  wndData.ExData is not FriendType");
            }
        }
        SetCurFriendTypeState(friendType);

        if (friendType == FriendType.FriendList)
        {
            InitList(friendType);
        }
        else if (friendType == FriendType.FriendCircle)
        {
            OnCircleClickEvent(true);
        }

        InitNearbyPlayerCheckBox();
        InitPasswordInput();

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Frees the circle's texture data and clears the search text. The call filter
    /// m_CurSelectCallIndex survives hiding; only the back button resets it.
    /// </summary>
    public override void OnHideWnd()
    {
        if (m_CircleCtrl != null)
        {
            m_CircleCtrl.ClearTextureData();
        }
        m_FindPlayerText.text = string.Empty;
        base.OnHideWnd();
    }

    /// <summary>
    /// The ten friend and blacklist change messages all go to one handler that redraws the current
    /// tab. Both success and failure of the temp-list request redraw, so the waiting state from the
    /// click handlers always gets an answer in the UI.
    /// </summary>
    void RegisterNetMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveBlackListSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotityHasBeenAccepted, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateFriendInfo, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedFriend, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedBlackList, OnUpdateCurFriendResult);
        
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, OnTempPlayerFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerResult, OnFindPlayerResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerFail, OnFindPlayerFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowRequirePwd, OnFriendFollowRequirePwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowFail, OnFriendFollowFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterAmuseRoomFail, OnEnterAmuseRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail, OnTryEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomFail, OnEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternRoomFail, OnEnterLanternRoomFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendGrouping, OnChangeFriendGroups);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarFriendProgress, OnGetStarFriendProgress);
    }
    private void HideFunction()
    {
        // The nearby tab is shown only while the LBS function switch is on.
        nearbyPlayerCheckBox.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS));     
    }
    /// <summary>
    /// For the cooldown error, m_coolTime in seconds is split into two-digit minutes and seconds
    /// for the tip. For example, 125 becomes "02" and "05". Any other error string is used directly
    /// as the tip key.
    /// </summary>
    private void OnFindPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_FindPlayerFail msg = pMsg as GameMsg_S2C_FindPlayerFail;
        if (msg != null)
        {
            string failContent = string.Empty;
            if (msg.m_strError == "FindPlayer_CoolDown")
            {
                int cutMin = msg.m_coolTime / 60;
                int cutSecond = msg.m_coolTime % 60;
                failContent = SystemTips.GetTipsContent(msg.m_strError, string.Empty, cutMin.ToString("D2"), cutSecond.ToString("D2"));
            }
            else
            {
                failContent = SystemTips.GetTipsContent(msg.m_strError);
            }
                
            TipsBoxMgr.ShowOKTipsBox(failContent);
        }
    }
    private void OnFindPlayerResult(GameMsgBase pMsg)
    {
        GameMsg_S2C_FindPlayerResult msg = pMsg as GameMsg_S2C_FindPlayerResult;
        if (msg != null)
        {
            // The result panel gets the current search text together with the player list.
            resultUI_Ctrl.gameObject.SetActive(true);
            resultUI_Ctrl.InitPlayerList(msg.list, m_FindPlayerText.text);
        }
    }

    private void OnUpdateCurFriendResult(GameMsgBase pMsg)
    {
        // The find-player and circle tabs have no friend list to redraw, so friend-change pushes
        // are ignored while either is active.
        if (m_curFriendType == FriendType.FindPlayer||m_curFriendType==FriendType.FriendCircle)
        {
            return;
        }

        RefreshList(m_curFriendType, false);
    }
    void OnTempPlayerSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc msg = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoSuc;
        if (msg != null)
        {
            // Maps the server list type back to a tab. If the user has switched tabs since the
            // request, RefreshList discards the redraw.
            FriendType fType = GetRefreshType((FriendTempType)msg.m_nListType);
            RefreshList(fType, false);
        }
    }
    void OnTempPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoFail msg = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoFail;
        if (msg != null)
        {
            // On failure the tab is still redrawn, using whatever play-mate or chat-mate data
            // FriendData already holds.
            FriendType fType = GetRefreshType((FriendTempType)msg.m_nListType);
            RefreshList(fType, false);
        }
    }
    private void OnFriendFollowRequirePwd(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowRequirePwd pMsg = Msg as GameMsg_S2C_FriendFollowRequirePwd;
        if (pMsg != null)
        {
            if (m_InputCtrl != null)
            {
                // The followed role id is passed along as the dialog's data and comes back as the
                // second argument of OnInputPwd.
                m_InputCtrl.ShowInput(OnInputPwd, pMsg.m_nFollowRoleId);
            }
        }
    }
    private void OnFriendFollowFail(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowFail pMsg = Msg as GameMsg_S2C_FriendFollowFail;
        if (pMsg != null)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pMsg.m_nError.ToString()));
        }

    }
    private void OnCreateRoomFail(GameMsgBase Msg)
    {
        // When the previous window was the lobby, no tip is shown here for a room-creation
        // failure.
        if (PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_CreateRoomFail pMsg = Msg as GameMsg_S2C_CreateRoomFail;
            if (pMsg != null)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pMsg.m_strError));
            }
        }
    }
    private void OnEnterAmuseRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementRoomFail pMsg = msg as GameMsg_S2C_EnterAmusementRoomFail;
        if (pMsg != null)
        {
            string str = SystemTips.GetTipsContent(pMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }
    private void OnTryEnterWeddingRoomFail(GameMsgBase Msg)
    {
        GameMsg_S2C_TryEnterWeddingRoomFail pMsg = Msg as GameMsg_S2C_TryEnterWeddingRoomFail;
        if (pMsg != null)
        {
            string content = SystemTips.GetTipsContent(pMsg.m_strError);
            // A rejected-room result shows no tip; every other error type shows the localized
            // message.
            if (pMsg.m_ErrorType != (byte)TRYENTERWEDDINGROOMRESULT.EWRR_RejectRoom)
            {
                TipsBoxMgr.ShowOKTipsBox(content);
            }  
        }
    }
    private void OnEnterWeddingRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomFail pMsg = msg as GameMsg_S2C_EnterWeddingRoomFail;
        if (pMsg != null)
        {
            string strOut = SystemTips.GetTipsContent(pMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strOut);
        }
    }
    private void OnEnterLanternRoomFail(GameMsgBase msg)
    {
        // As with room creation, lantern failures are ignored when the previous window is the
        // lobby. The tip key is built from the error type, for example "EnterLanternRoomFail_3".
        if (PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_EnterLanternRoomFail pMsg = msg as GameMsg_S2C_EnterLanternRoomFail;
            if (pMsg != null)
            {
                string strOut = SystemTips.GetTipsContent("EnterLanternRoomFail_" + pMsg.m_nErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(strOut);
            }
        }
    }
    void OnChangeFriendGroups(GameMsgBase msg)
    {
        GameMsg_S2C_FriendGrouping pMsg = msg as GameMsg_S2C_FriendGrouping;
        if (pMsg != null)
        {
            // On success the batch panel slides back if grouping was in progress. Pending change
            // data is cleared, the title goes back to the last-time text, and the friend list is
            // redrawn from FriendData.
            if (pMsg.m_nError == (byte)FriendGroupError.Success)
            {
                if (IsGrouping)
                {
                    GroupingUI_iTween(false);
                }
                IsGrouping = false;
                FriendCircleData.ClearChangeData();
                RefreshTitleLabel();
                RefreshList(FriendType.FriendList, false);
                UIUtils.SetActive(m_Grouping,false);
            }
            else if (pMsg.m_nError == FriendGroupError.NotFriend || pMsg.m_nError == FriendGroupError.GenderWrong)
            {
              
                string tipStr = GetTipsString(pMsg.m_nError, pMsg.m_nErrorIDList);
                TipsBoxControl.ShowOKTipsBox(tipStr);
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("FriendChange_OtherError"));
            }
        }
       
    }

    void OnGetStarFriendProgress(GameMsgBase msg)
    {
        GameMsg_S2C_StarFriendProgress pMsg = msg as GameMsg_S2C_StarFriendProgress;
        if (pMsg != null)
        {
            // Opens the fit-value panel for the role in the reply.
            if (m_FitValue != null)
            {
                m_FitValue.gameObject.SetActive(true);
                m_FitValue.OnInitData(pMsg.m_RoleId);
            }
        }
    }

    /// <summary>
    /// Joins the names with a localized separator. With m_ShowCount at 3 and five names, only the
    /// first three are joined and "..." is added. For error types other than the two handled here,
    /// it returns null.
    /// </summary>
    private string GetTipsString(FriendGroupError errorType,List<string> errorStrList)
    {
       
        string successStr=null;
        string wrongNames = null;
        if (errorStrList.Count>m_ShowCount)
        {
            string[] names = new string[m_ShowCount];
            errorStrList.CopyTo(0, names, 0, m_ShowCount);
            wrongNames = string.Join(SystemTips.GetTipsContent("All_DunHao"), names) + "...";
        }
        else
        {
            wrongNames = string.Join(SystemTips.GetTipsContent("All_DunHao"), errorStrList.ToArray());
        }
        if (errorType == FriendGroupError.NotFriend)
        {
			successStr = SystemTips.GetTipsContent ("FriendChange_NotFriendTips", wrongNames);
        }
        else if (errorType == FriendGroupError.GenderWrong)
        {
			successStr = SystemTips.GetTipsContent ("FriendChange_SexErrorTips", wrongNames);
        }
        return successStr;
    }

    /// <summary>
    /// Any list type other than chat mate or play mate maps to FriendList. RefreshList then ignores
    /// it unless the friend list is the active tab.
    /// </summary>
    FriendType GetRefreshType(FriendTempType fType)
    {
        switch (fType)
        {
            case FriendTempType.ChatMate:
                return FriendType.ChatFriend;
            case FriendTempType.PlayMate:
                return FriendType.PlayerMate;
        }

        return FriendType.FriendList;
    }

    /// <summary>
    /// First-time build of a list. It differs from RefreshList only in calling InitFriendList
    /// instead of RefreshFriendList. It logs and returns if GetList finds no data for the type.
    /// </summary>
    private void InitList(FriendType nType)
    {
        if (nType != m_curFriendType)
            return;

        List<FriendInfo> list = GetList(nType);
        if (list == null)
        {
            Debug.LogError("Can not get friend list.");
            return;
        }

        m_FriendList.InitFriendList(nType,list);
    }

    /// <summary>
    /// needRefresh is passed on to the item list. Only OnChangeCallType passes true.
    /// </summary>
    private void RefreshList(FriendType nType,bool needRefresh)
    {
        if (nType != m_curFriendType)
            return;

        List<FriendInfo> list = GetList(nType);
        if (list == null)
        {
            Debug.LogError("Can not get friend list.");
            return;
        }
        m_FriendList.RefreshFriendList(nType,list, needRefresh); 
    }

    /// <summary>
    /// Friend and blacklist results are new sorted lists. Play-mate and chat-mate results are the
    /// FriendData lists themselves. Any other type returns null, which callers log as an error.
    /// </summary>
    private List<FriendInfo> GetList(FriendType nType)
    {
        switch (nType)
        {
            case FriendType.FriendList:
                List<FriendInfo> list = null;              
                list = ShowFriendList();
                return list;
            case FriendType.BlackList:
                List<FriendInfo> blackFriend = null;
                blackFriend=ShowBlackList();
                return blackFriend;
            case FriendType.PlayerMate:
                return FriendData.m_PlayMateList;
            case FriendType.ChatFriend:
                return FriendData.m_ChatMateList;
        }

        return null;
    }

    public void RefreshTitleLabel()
    {
        // Switches the header between the batch-grouping key and the last-time key.
        if (IsGrouping)
        {
            UIUtils.LabelShow(m_GroupAndLastTimeLbl, "FriendCircle_BatchGrouping");
        }
        else 
        {
            UIUtils.LabelShow(m_GroupAndLastTimeLbl, "FriendCircle_LastTime");
        }
    }

    List<FriendInfo> ShowFriendList()
    {
        // Must run before the list is chosen, because building the options can reset
        // m_CurSelectCallIndex to the first entry when the stored key is 0 or no longer in the
        // map.
        InitSelectLits();
        List<FriendInfo> friendList = new List<FriendInfo>();
        List<FriendInfo> tempList = null;
        // An index of 0 or a key missing from the call map falls back to the full friend list.
        if (m_CurSelectCallIndex == 0
            || !FriendData.m_FriendCallMap.ContainsKey((ushort)m_CurSelectCallIndex))
        {
            tempList = FriendData.m_FriendList;
        }
        else
        {
            tempList = FriendData.m_FriendCallMap[(ushort)m_CurSelectCallIndex];
        }
        // Copying first means the sort below never reorders the FriendData lists.
        friendList.AddRange(tempList);
        // Entries are ordered by online state, then the star flag, then fit degree, with the same
        // true flag passed for each key.
        friendList.Sort(new SortComparer<FriendInfo>
            (new GetComparable<FriendInfo>[]
            { IsOnLine,IsStarFriend, GetFitDegree}, new bool[] { true,true,true}));

        return friendList;
    }
    private IComparable IsOnLine(FriendInfo friendInfo)
    {
        // Null entries count as offline when sorting.
        return friendInfo == null ? false : friendInfo.IsOnLine;
    }
    private IComparable IsStarFriend(FriendInfo friendInfo)
    {
        return friendInfo == null ? false : friendInfo.m_IsStar;
    }
    private IComparable GetFitDegree(FriendInfo friendInfo)
    {
        return friendInfo.m_FitDegree;
    }
    /// <summary>
    /// Returns the blacklist with online players first and offline players after, each group in its
    /// original order. Null entries are logged and left out.
    /// </summary>
    List<FriendInfo> ShowBlackList()
    {
        List<FriendInfo> onLineList = new List<FriendInfo>();
        List<FriendInfo> offLineList = new List<FriendInfo>();

        List<FriendInfo> tempList = FriendData.m_BlackList;
        int count = tempList.Count;
        for (int i = 0; i < count; ++i)
        {
            FriendInfo friendInfo = tempList[i];
            if (friendInfo != null)
            {
                if (friendInfo.IsOnLine)
                {
                    onLineList.Add(friendInfo);
                }
                else
                {
                    offLineList.Add(friendInfo);
                }
            }
            else
            {
                Debug.LogError(" FriendUI_Ctrl GetList BlackList failed.FriendInfo can not be null.");
            }

        }
        onLineList.AddRange(offLineList);
        return onLineList;

    }

    void OnSubmitBackBtn()
    {
        // Clearing the call filter means the next opening shows all friends.
        m_CurSelectCallIndex = 0;
        UIMgr.CloseUI(this);  
    }

    void SetCurFriendTypeState(FriendType fType)
    {
        // Each case ticks the matching checkbox. FindPlayer has no case, so for it only
        // m_curFriendType changes. The circle checkbox is set without sending its message, because
        // OnShowWnd calls OnCircleClickEvent itself.
        switch (fType)
        {
            case FriendType.FriendList:
                myFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.BlackList:
                blackFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.PlayerMate:
                playMateCheckBox.CheckedInstantly = true;
                break;
            case FriendType.ChatFriend:
                chatFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.NearPlayerList:
                nearbyPlayerCheckBox.CheckedInstantly = true;
                break;
            case FriendType.FriendCircle:
                m_CircleCheckBox.CheckedWithoutSendMsg = true;
                break;
        }

        m_curFriendType = fType;
    }
    void SetHelpPanel()
    {
        // Fills the rule title and text, then hides the panel until OnClickHelpBtn shows it.
        if (m_HelpCtrl != null)
        {
            string title = SystemTips.GetTipsContent("FriendCircle_RuleTitle");
            string content = SystemTips.GetTipsContent("FriendCircle_RuleTips");
            m_HelpCtrl.SetHelp(title, content);
            m_HelpCtrl.gameObject.SetActive(false);
        }
    }
    void OnClickHelpBtn()
    {
        if (m_HelpCtrl != null)
        {

            m_HelpCtrl.gameObject.SetActive(true);
            m_HelpCtrl.Show();
        }
    }
    /// <summary>
    /// Checkbox handlers run on both check and uncheck. Unchecking only hides the title, the list
    /// panel and the call selector.
    /// </summary>
    void OnMyFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);
        if (isChecked)
        {
            // Set before RefreshList, which would otherwise reject the FriendList type.
            m_curFriendType = FriendType.FriendList;
            RefreshList(FriendType.FriendList, false);
        }
        else
        {
            UIUtils.SetActive(m_FriendTypeSelector, false);
        }
    }
    void OnCircleClickEvent(bool isChecked)
    {
        // The friend-list title and panel are hidden whether the circle is being checked or
        // unchecked.
        UIUtils.SetActive(m_OtherTitle,false);
        UIUtils.SetActive(m_FriendListDragPanel,false);
        UIUtils.SetActive(m_CircleCtrl, isChecked);
        if (isChecked)
        {
            m_curFriendType = FriendType.FriendCircle;
            m_CircleCtrl.InitCirclrUI();
        }
    }
    void OnBlackFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);

        if (isChecked)
        {
            m_curFriendType = FriendType.BlackList;
            // The list is drawn only when the reply arrives. Both the success and the failure
            // reply go to OnUpdateCurFriendResult, which redraws the blacklist if it is still the
            // active tab.
            GameMsg_C2S_GetBlackListOnlineInfo msg = new GameMsg_C2S_GetBlackListOnlineInfo();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc,
                                                        GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail});
        }
    }
    void OnChatFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);

        if (isChecked)
        {
            m_curFriendType = FriendType.ChatFriend;
            // The reply carries the list type back, and OnTempPlayerSuc/Fail map it to ChatFriend.
            NetworkMgr.SendMsg(new GameMsg_C2S_GetTempListPlayerOnlineInfo() { m_nListType = (byte)FriendTempType.ChatMate });
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
                                                        GameMsgType.MSG_S2C_GetTempListPlayerInfoFail});
        }
    }
    void OnPlayMateClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);

        if (isChecked)
        {
            m_curFriendType = FriendType.PlayerMate;
            GameMsg_C2S_GetTempListPlayerOnlineInfo msg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
            // Same request as the chat tab with the play-mate list type; GetRefreshType maps the
            // reply to PlayerMate.
            msg.m_nListType = (byte)FriendTempType.PlayMate;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
                                                        GameMsgType.MSG_S2C_GetTempListPlayerInfoFail});
        }
    }

    void OnFindPlayer(bool isChecked)
    {
        if (!isChecked)
        {
            // After the tab has been opened once, unchecking it sends "OnClick" to each
            // search-button FSM whose FSM bool named "bool" is false.
            if (isInitFindPlayer)
            {
                for (int i = 0, count = m_FSMs.Count; i < count; ++i)
                {
                    PlayMakerFSM playMakerFSM = m_FSMs[i];
                    if (playMakerFSM != null)
                    {
                        FsmVariables fsmVariables = playMakerFSM.FsmVariables;
                        if (!fsmVariables.FindFsmBool("bool").Value)
                        {
                            playMakerFSM.SendEvent("OnClick");
                        }

                    }
                    else
                    {
                        Debug.LogError("FriendUI_Ctrl OnFindPlayer failed.PlayMakerFSM can not be null.");
                    }
                }
            }

        }
        m_FindPlayerControl.SetActive(isChecked);
        if (isChecked)
        {
            if (!isInitFindPlayer)
            {
                isInitFindPlayer = true;
            }
            m_curFriendType = FriendType.FindPlayer;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            // Shows the player's own role id and the friend capacity, for example "12/100". VIPs
            // get the maximum from their VIP level's privilege info, and other players get
            // FriendData.m_nMaxFriendCount. If a VIP level has no privilege info, the label keeps
            // its old text.
            m_MyRoleID.text = mainPlayer.RoleAttr.RoleID.ToString();

            PlayerAttr playerAttr = mainPlayer.RoleAttr;
            if (playerAttr.IsVIP)
            {
                CVIPPrivilegeInfo vipPrivilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(playerAttr.VIPLevel);
                if (vipPrivilegeInfo != null)
                {
                    m_txtMyFriendSize.text = FriendData.m_FriendList.Count + "/" + vipPrivilegeInfo.m_nMaxFriendCount;
                }
            }
            else
            {
                m_txtMyFriendSize.text = FriendData.m_FriendList.Count + "/" + (FriendData.m_nMaxFriendCount);
            }
            Messenger.Broadcast("Show_FriendSearchUI"); //显示引导任务
        }
    }

    void OnClickFindPlayer()
    {
        // Empty input shows a tip and sends nothing.
        if (string.IsNullOrEmpty(m_FindPlayerText.text))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindTextEmpty"));
            return;
        }

        GameMsg_C2S_FindPlayer msg = new GameMsg_C2S_FindPlayer();

        if (FriendData.m_searchCurrentType == FindFriendType.ID)
        {
            uint roleId = 0;
            // ID search needs the text to parse as a uint. Text that fails to parse, or the
            // player's own id, shows a tip and clears the field.
            if (uint.TryParse(m_FindPlayerText.text, out roleId))
            {
                if (CommonLogicData.IsMainPlayer(roleId))
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindNotOneSelf"));
                    m_FindPlayerText.text = string.Empty;
                    return;
                }

                msg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
                msg.m_nFindRoleID = roleId;
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_FindPlayerFail,
                                                            GameMsgType.MSG_S2C_FindPlayerResult});
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindInputErr"));
                m_FindPlayerText.text = string.Empty;
            }
        }
        else
        {
            // Name search sends the name along with the four filter indices stored in
            // m_searchCurrentItems, looked up by FindFriendNameType.
            msg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
            msg.m_strFindRoleName = m_FindPlayerText.text;

            msg.m_nFindLevelIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Level];
            msg.m_nFindSexIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Sex];
            msg.m_nFindAgeIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Age];
            msg.m_nFindConstellationIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Constellation];

            NetworkMgr.SendMsg(msg);
            // Waits for either the result or the failure, which go to OnFindPlayerResult and
            // OnFindPlayerFail.
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_FindPlayerFail,
                                                            GameMsgType.MSG_S2C_FindPlayerResult});
        }
    }
    public void SetSearchItem(FindFriendNameType nameType, byte index)
    {
        // The enum value itself is used as the slot index in m_searchCurrentItems.
        byte itemIndex = (byte)nameType;
        FriendData.m_searchCurrentItems[itemIndex] = index;
    }
    public void SetSearchType(FindFriendType type)
    {
        // Only a real change of type clears the input and toggles the name filters. Picking the
        // current type again does nothing.
        if (FriendData.m_searchCurrentType != type)
        {
            m_FindPlayerText.text = string.Empty;
            FriendData.m_searchCurrentType = type;
            m_1_4chooseItems.SetActive(type == FindFriendType.Name);
        }
    }
    void InitNearbyPlayerList()
    {
        // Does nothing unless the nearby tab is active. This also covers the filter toggles and
        // late server replies.
        if (m_curFriendType != FriendType.NearPlayerList)
        {
            return;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<NearbyPlayerUI_Item>(nearbyPlayerPrefab, recordNearPlayerGrid);
        }

        // Frees all rows, then takes one row per non-null player in the filtered list and resets
        // the scroll position after the list is filled.
        m_ItemCache.ResetCache();
        if (nearbyPlayerPrefab != null)
        {
            List<NearbyPlayer> list = GetNearbyPlayerList();
            if (list != null)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    NearbyPlayer friendInfo = list[i];
                    if (friendInfo == null)
                    {
                        Debug.LogError("FriendUI_Ctrl FriendItem friendInfo can not be null.");
                        continue;
                    }
                    NearbyPlayerUI_Item friendItem = m_ItemCache.OccupyItem();
                    if (friendItem != null)
                        friendItem.Init(friendInfo, friendUI_OptionList, FriendType.NearPlayerList);
                }
                m_NearPlayerListDragPanel.ResetPosition();
            }
        }
        else
        {
            Debug.LogError("FriendUI_Ctrl nearbyPlayer can not be null.");
        }
    }
    private List<NearbyPlayer> GetNearbyPlayerList()
    {
        // Works on a copy and removes any player excluded by a hidden toggle, so one hidden
        // category on either axis is enough to drop a player. For example, with friends and men
        // shown but strangers and women hidden, only male friends remain. Players whose sex is
        // neither value are judged only by the friend/stranger toggles.
        List<NearbyPlayer> createList = new List<NearbyPlayer>(FriendData.m_nearbyPlayerList);
        List<NearbyPlayer> list = FriendData.m_nearbyPlayerList;
        for (int i = 0, count = list.Count; i < count; i++)
        {
            NearbyPlayer nearbyPlayer = list[i];
            if (nearbyPlayer != null)
            {
                if (!showFriendBG.gameObject.activeSelf && !nearbyPlayer.isStranger ||
                    !showStrangerBG.gameObject.activeSelf && nearbyPlayer.isStranger ||
                    !showMenBG.gameObject.activeSelf && nearbyPlayer.m_nSex == (byte)Sex_Type.Male ||
                    !showWomenBG.gameObject.activeSelf && nearbyPlayer.m_nSex == (byte)Sex_Type.Female)
                {
                    createList.Remove(nearbyPlayer);
                }
            }
        }
        return createList;
    }
    void OnNearPlayerClickEvent(bool isChecked)
    {
        m_NearbyPlayers.SetActive(isChecked);

        if (isChecked)
        {
            friendUI_OptionList.HideObject();
            m_curFriendType = FriendType.NearPlayerList;
            // If there is no LBS entry in the player settings, the panel is shown but nothing is
            // requested or drawn. A zero value shows the LBS-disabled tip.
            if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
            {
                if (PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] != 0)
                {

                    // Requests are limited to one every 4 seconds. A click inside that window
                    // redraws from the nearby list FriendData already holds.
                    if (isCoolDown)
                    {
                        isCoolDown = false;
                        StartCoroutine(CoolDown(4));
                        NetworkMgr.SendMsg(new GameMsg_C2S_GetNearbyPlayers() { m_LBSGetInfoType = (byte)LBSGetInfoType.FriendUI_GetNearby });
                        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_NearbyPlayers });
                    }
                    else
                    {
                        InitNearbyPlayerList();
                    }
                }
                else
                {
                    string strOut = SystemTips.GetTipsContent("LBS_Disabled");
                    TipsBoxMgr.ShowOKTipsBox(strOut);
                }

            }



        }
    }
    /// <summary>
    /// 刷新冷却
    /// </summary> 
    private IEnumerator CoolDown(float time)
    {
        // Clears the cooldown after the delay.
        yield return new WaitForSeconds(time);
        isCoolDown = true;
    }
    /// <summary>
    /// 初始化附近玩家过滤条件
    /// </summary>
    private void InitNearbyPlayerCheckBox()
    {
        // If both options of a pair are off, both are turned back on, so neither filter axis
        // starts out hiding everyone. The sprites then mirror the stored settings.
        if (!PlayerSetting.ShowFriends && !PlayerSetting.ShowStrangers)
        {
            PlayerSetting.ShowFriends = true;
            PlayerSetting.ShowStrangers = true;
        }
        if (!PlayerSetting.ShowMen && !PlayerSetting.ShowWomen)
        {
            PlayerSetting.ShowMen = true;
            PlayerSetting.ShowWomen = true;
        }
        showFriendBG.gameObject.SetActive(PlayerSetting.ShowFriends);
        showStrangerBG.gameObject.SetActive(PlayerSetting.ShowStrangers);
        showMenBG.gameObject.SetActive(PlayerSetting.ShowMen);
        showWomenBG.gameObject.SetActive(PlayerSetting.ShowWomen);
    }
    private void OnGetNearbyPlayers(GameMsgBase pMsg)
    {
        GameMsg_S2C_NearbyPlayers pTemp = pMsg as GameMsg_S2C_NearbyPlayers;
        // Only replies tagged for this window rebuild the list; nearby data requested elsewhere is
        // ignored.
        if (pTemp != null && pTemp.m_LBSGetInfoType == (byte)LBSGetInfoType.FriendUI_GetNearby)
        {
            InitNearbyPlayerList();
        }
    }

    void OnShowFriends()
    {
        // Friends can be toggled only while strangers are shown, so at most one of the two is ever
        // hidden. OnShowStrangers applies the same rule the other way round.
        if (showStrangerBG.gameObject.activeSelf)
        {
            bool show = !showFriendBG.gameObject.activeSelf;
            PlayerSetting.ShowFriends = show;
            showFriendBG.gameObject.SetActive(show);
            InitNearbyPlayerList();
        }
    }
    void OnShowStrangers()
    {
        if (showFriendBG.gameObject.activeSelf)
        {
            bool show = !showStrangerBG.gameObject.activeSelf;
            PlayerSetting.ShowStrangers = show;
            showStrangerBG.gameObject.SetActive(show);
            InitNearbyPlayerList();
        }
    }
    void OnShowWomen()
    {
        // Same rule as the friend/stranger pair: women can be toggled only while men are shown.
        if (showMenBG.gameObject.activeSelf)
        {
            bool show = !showWomenBG.gameObject.activeSelf;
            PlayerSetting.ShowWomen = show;
            showWomenBG.gameObject.SetActive(show);
            InitNearbyPlayerList();
        }
    }
    void OnShowMen()
    {
        // Men can be toggled only while women are shown.
        if (showWomenBG.gameObject.activeSelf)
        {
            bool show = !showMenBG.gameObject.activeSelf;
            PlayerSetting.ShowMen = show;
            showMenBG.gameObject.SetActive(show);
            InitNearbyPlayerList();
        }
    }

    void InitPasswordInput()
    {
        // Sets the dialog texts and keeps it hidden until OnFriendFollowRequirePwd opens it for a
        // follow request.
        if (m_InputCtrl != null)
        {
            m_InputCtrl.Title = SystemTips.GetTipsContent("Fri_PasswordTitle");
            m_InputCtrl.Explain = SystemTips.GetTipsContent("All_Password");
            m_InputCtrl.Hint = SystemTips.GetTipsContent("Fri_PasswordHint");
            m_InputCtrl.IsPassword = false;
            m_InputCtrl.IsShow = false;
        }
    }
    void OnInputPwd(string strPwd, object data)
    {
        // An empty password shows a tip and leaves the dialog open. Otherwise the dialog is hidden
        // and the follow request is sent with the role id passed into ShowInput.
        if (string.IsNullOrEmpty(strPwd))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_Follow_Empty_Pwd"));
        }
        else
        {
            if (m_InputCtrl != null)
            {
                m_InputCtrl.IsShow = false;
            }
            FriendData.SendFriendFollowEnterRoomMsg(strPwd, (uint)data);
        }
    }
    //选择玩像列表
    void InitSelectLits()
    {
        // Shows the call selector and rebuilds its options each time the friend list is built.
        if (m_FriendTypeSelector != null)
        {

            UIUtils.SetActive(m_FriendTypeSelector, true);
            m_FriendTypeSelector.OptionDic = GetTaskOptionsStrList();
        }
    }
    public Dictionary<int, string> GetTaskOptionsStrList()
    {
        Dictionary<int, string> itemIDDic = new Dictionary<int, string>();
        // Option keys are the call map's keys plus 0 for "all calls", sorted through SortByItemID.
        // If the stored index is 0 or no longer present, it is replaced by the first key after
        // sorting. The selector's current index is then set to match.
        List<ushort> listItemID = new List<ushort>(FriendData.m_FriendCallMap.Keys);

        if (listItemID != null)
        {
            listItemID.Insert(0, 0);
            listItemID.Sort(new SortComparer<ushort>(new GetComparable<ushort>[] { SortByItemID }, new bool[] { false }));
            if (m_FriendTypeSelector != null && listItemID.Count > 0)
            {
                if (m_CurSelectCallIndex == 0 || !listItemID.Contains((ushort)m_CurSelectCallIndex))
                {
                    m_CurSelectCallIndex = listItemID[0];
                }
                m_FriendTypeSelector.CurIndex = m_CurSelectCallIndex;
            }
            string callName = null;
            for (int i = 0; i < listItemID.Count; i++)
            {
                // Key 0 gets the localized "all calls" text; every other key takes its name from
                // FriendCircleData.
                if (listItemID[i] == 0)
                {
                    callName = SystemTips.GetTipsContent("FriendCircle_ALlCalls");
                }
                else
                {
                    callName = FriendCircleData.GetCallName(listItemID[i]);
                }
                itemIDDic.Add(listItemID[i], callName);
            }
        }
        return itemIDDic;
    }
    private IComparable SortByItemID(ushort callID)
    {
        return callID;
    }
    void OnChangeCallType(object index)
    {
        // The selector passes a boxed int. Only an actual change redraws, with needRefresh set to
        // true, and clears pending group-change data.
        if (m_CurSelectCallIndex != (int)index)
        {
            m_CurSelectCallIndex = (int)index;
            RefreshList(FriendType.FriendList, true);
            FriendCircleData.ClearChangeData();
        }

    }
    //分组界面控制
    public void OpenChangeUI(FriendInfo friendInfo)
    {
        // Opens the single-friend grouping panel for one friend. A successful grouping reply hides
        // it again.
        UIUtils.SetActive(m_Grouping, true);
        if (m_Grouping != null)
        {
            m_Grouping.ShowChangeUI(friendInfo);
        }
    }
    public void OpenBatchChangeUI()
    {
        // Slides the panels to the open positions first, then fills the batch grouping panel.
        GroupingUI_iTween(true);
        if (m_BatchGrouping != null)
        {
            m_BatchGrouping.ShowBatchChangeUI();
        }
    }
    public void GroupingUI_iTween(bool isOpen)
    {
        // Any running move tween is stopped before a new one starts, so quick open and close calls
        // do not stack. The batch panel moves in local space to the serialized positions, while
        // the main UI moves in world space to the top or center transform.
        iTween.Stop(m_BatchGroupingUI,"mov");
        iTween.MoveTo(m_BatchGroupingUI, iTween.Hash("time", m_MoveTime,
        "islocal", true,
        "position", isOpen ? m_OpenChangePos : m_CloseChangePos,
        "easetype", iTween.EaseType.easeOutSine));

        iTween.Stop(m_MainUI,"mov");
        iTween.MoveTo(m_MainUI, iTween.Hash("time", m_MoveTime,
       "islocal", false,
       "position", isOpen ? m_TopTrans.position : m_CenterTrans.position,
       "easetype", iTween.EaseType.easeOutSine));
    }
    public void RefreshUIToChange()
    {
        // Redraws the friend list after a grouping change, but only if the friend list is the
        // active tab.
        RefreshList(FriendType.FriendList, false);
    }
    public void RefreshGroupingCount()
    {
        if (m_BatchGrouping != null)
        {
            // Updates the count shown on the batch grouping panel.
            m_BatchGrouping.RefreshNumber();
        }
    }

}
