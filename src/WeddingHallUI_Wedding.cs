using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// The wedding hall window (ui_weddinghall). A page of the room list asks here for its rooms; the
/// request goes to the server with the page and its room count, and the reply fills the page that
/// asked, unless it was hidden meanwhile. The room items' buttons send their clicks here: a room
/// with a password asks for it first. The hall also lists the weddings that have started or ended,
/// opens the create panel, and enters the player's own wedding room; the server's refusals are
/// told in a tip.
/// </summary>
public class WeddingHallUI_Wedding : UIWnd
{
    [SerializeField]
    private UIOverlappedGrid m_RoomGrid;
    [SerializeField]
    private WeddingHallUI_Create m_Create;
    [SerializeField]
    private WeddingHallUI_WeddingStatusList m_StatusList;
    [SerializeField]
    private GameObject m_PwdPanel;
    [SerializeField]
    private UIInput m_InputPwd;

    private WeddingHallUI_WeddingRoomUnit m_SearchUnit;
    private uint m_PwdRoomId;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_weddinghall; }
    }

    protected override void Awake()
    {
        base.Awake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, OnRequestWeddingRoomListRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetWeddingRecordListResult, OnGetWeddingRecordListResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail, OnRequestFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomFail, OnRequestFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterMyOwnWeddingRoomFail, OnRequestFail);
    }

    /// <summary>
    /// The room list starts again at its first page, and the wedding list is asked for.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        UIUtils.SetActive(m_Create, false);
        UIUtils.SetActive(m_PwdPanel, false);
        if (m_RoomGrid != null)
        {
            m_RoomGrid.InitGrid(1);
        }
        NetworkMgr.SendMsg(new GameMsg_C2S_GetWeddingRecordList());
        base.OnShowWnd(wndData);
    }

    public void RequestSearch(WeddingHallUI_WeddingRoomUnit unit)
    {
        m_SearchUnit = unit;
        GameMsg_C2S_RequestWeddingRoomList msg = new GameMsg_C2S_RequestWeddingRoomList();
        msg.m_RequestPage = (ushort)unit.RoomPage;
        msg.m_nRequestCount = (ushort)unit.RoomCount;
        NetworkMgr.SendMsg(msg);
    }

    public void DestorySearch(WeddingHallUI_WeddingRoomUnit unit)
    {
        if (m_SearchUnit == unit)
        {
            m_SearchUnit = null;
        }
    }

    /// <summary>
    /// A password with Chinese characters is refused here and not sent.
    /// </summary>
    public void RequestCreateRoom(byte weddingType, string name, string password)
    {
        if (CommonFunc.HasChinese(password))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Login_RegChinesePwd"), null);
            return;
        }
        GameMsg_C2S_RequestCreateWeddingRoom msg = new GameMsg_C2S_RequestCreateWeddingRoom();
        msg.m_WeddingType = weddingType;
        msg.m_RoomName = name;
        msg.m_Password = password;
        NetworkMgr.SendMsg(msg);
    }

    private void RequestEnterRoom(uint roomId, string password)
    {
        GameMsg_C2S_RequestEnterWeddingRoom msg = new GameMsg_C2S_RequestEnterWeddingRoom();
        msg.m_RoomId = roomId;
        msg.m_RoomPwd = password;
        NetworkMgr.SendMsg(msg);
    }

    private void OnClickRoom(GameObject go)
    {
        WeddingHallUI_WeddingRoomItem roomItem = go != null ? NGUITools.FindInParents<WeddingHallUI_WeddingRoomItem>(go) : null;
        WeddingRoomBriefInfo room = roomItem != null ? roomItem.RoomInfo : null;
        if (room == null)
        {
            return;
        }
        if (room.m_bHasPwd)
        {
            m_PwdRoomId = room.m_nRoomID;
            m_InputPwd.text = string.Empty;
            m_PwdPanel.SetActive(true);
        }
        else
        {
            RequestEnterRoom(room.m_nRoomID, string.Empty);
        }
    }

    private void OnClickPwdConfirmBtn()
    {
        m_PwdPanel.SetActive(false);
        RequestEnterRoom(m_PwdRoomId, m_InputPwd.text);
    }

    private void OnClickPwdCancelBtn()
    {
        m_PwdPanel.SetActive(false);
    }

    private void OnClickCreateBtn()
    {
        m_Create.gameObject.SetActive(true);
        m_Create.InitCreate();
    }

    private void OnClickMyRoomBtn()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestEnterMyOwnWeddingRoom());
    }

    private void OnClickRefreshBtn()
    {
        m_RoomGrid.RefreshCell();
    }

    private void OnClickBackBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnRequestWeddingRoomListRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestWeddingRoomListRes res = msg as GameMsg_S2C_RequestWeddingRoomListRes;
        if (res != null && m_SearchUnit != null)
        {
            m_SearchUnit.InitRooms(res.m_nCurPage, res.m_nTotalCount, res.m_RoomInfoList);
        }
    }

    private void OnGetWeddingRecordListResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetWeddingRecordListResult res = msg as GameMsg_S2C_GetWeddingRecordListResult;
        if (res != null && m_StatusList != null)
        {
            m_StatusList.InitLineList(res.m_WeddingInfoList);
        }
    }

    /// <summary>
    /// Creating, entering a room and entering the player's own room fail with the server's tip.
    /// </summary>
    private void OnRequestFail(GameMsgBase msg)
    {
        string error = msg is GameMsg_S2C_RequestCreateWeddingRoomFail ? ((GameMsg_S2C_RequestCreateWeddingRoomFail)msg).m_strError
            : msg is GameMsg_S2C_EnterWeddingRoomFail ? ((GameMsg_S2C_EnterWeddingRoomFail)msg).m_strError
            : ((GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail)msg).m_strError;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(error), null);
    }
}
