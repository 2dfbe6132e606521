/*
 * Drives the hall from server replies. Each request goes out through NetworkMgr and MsgWaitMgr
 * then waits on its reply type. The handlers registered in Awake store the page start, the total
 * and the groups, and ShowGroupList copies them into the fixed row items. Rows call back into
 * RequestApply and RequestCancelApply, and a successful reply asks for the same page again so the
 * rows redraw from fresh data.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The dance group hall (ui_dancegrouphall): the groups the server recommends, a page of
/// PageCount at a time, or those found by name, each of which a player without a group may apply
/// to; the panel that creates a group; and, for a member, the way to the player's own group
/// window, which comes back here. The server's refusals are told in a tip.
/// </summary>
public class DanceGroupHanllUI_Control : UIWnd
{
    /// <summary>
    /// Page size for every list request, and the number of rows ShowGroupList fills, so
    /// m_GroupItems needs at least this many entries.
    /// </summary>
    private const int PageCount = 6;

    [SerializeField]
    private DanceGroupHanllUI_GroupItem[] m_GroupItems;
    [SerializeField]
    private UILabel m_LabelPage;
    [SerializeField]
    private UIInput m_InputSearch;
    [SerializeField]
    private UIImageButton m_BtnMyGroup;
    [SerializeField]
    private UIImageButton m_BtnCreate;
    [SerializeField]
    private GameObject m_CreatePanel;
    [SerializeField]
    private UIInput m_InputGroupName;
    [SerializeField]
    private UIInput m_InputGroupIntro;

    /// <summary>
    /// Index of the first group on the page shown, as the last reply gave it; the paging buttons
    /// and the refresh after apply or cancel build on it.
    /// </summary>
    private uint m_BeginIndex;
    private uint m_Total;
    /// <summary>
    /// Replaced whole by each list reply and never edited here; rows past its count are hidden.
    /// </summary>
    private List<DanceGroupInfo> m_GroupList = new List<DanceGroupInfo>();

    public override UIFlag UIID
    {
        get { return UIFlag.ui_dancegrouphall; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Replies reach this window only through these handlers, so any request sent here needs
        // its reply type registered here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendDanceGroupInfoList, OnGetGroupList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult, OnGetGroupListByName);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, OnApplyResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult, OnCancelApplyResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateDanceGroupResult, OnCreateResult);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Each opening starts with the create panel closed and the search box empty, then asks for
        // the first recommended page.
        m_CreatePanel.SetActive(false);
        m_InputSearch.text = string.Empty;
        RefreshMyGroup();
        RequestGroupList(0);
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        RefreshMyGroup();
        ShowGroupList();
        base.OnRefreshWnd();
    }

    /// <summary>
    /// A member goes to the group's own window; only a player without a group creates one.
    /// </summary>
    private void RefreshMyGroup()
    {
        m_BtnMyGroup.gameObject.SetActive(MyDanceGroupData.HasDanceGroup);
        m_BtnCreate.gameObject.SetActive(!MyDanceGroupData.HasDanceGroup);
    }

    /// <summary>
    /// Asks for PageCount groups starting at beginIndex; nothing is drawn until OnGetGroupList
    /// runs.
    /// </summary>
    private void RequestGroupList(uint beginIndex)
    {
        GameMsg_C2S_GetDanceGroupInfoList msg = new GameMsg_C2S_GetDanceGroupInfoList();
        msg.m_nBeginIndex = beginIndex;
        msg.m_nCount = PageCount;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendDanceGroupInfoList);
    }

    public void RequestApply(DanceGroupInfo info)
    {
        if (info != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestEnterDanceGroup() { m_nGroupID = info.m_nGroupID });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult);
        }
    }

    public void RequestCancelApply(DanceGroupInfo info)
    {
        if (info != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_CancelRequestEnterDanceGroup() { m_nGroupID = info.m_nGroupID });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult);
        }
    }

    private void ShowGroupList()
    {
        for (int i = 0; i < PageCount; i++)
        {
            // A null entry hides the row, so a short last page shows fewer rows.
            m_GroupItems[i].SetGroupInfo(i < m_GroupList.Count ? m_GroupList[i] : null);
        }
        // Page count rounded up, at least 1: a total of 13 gives (13 + 5) / 6 = 3, and a total of
        // 0 gives 1.
        uint pages = m_Total == 0 ? 1 : (m_Total + PageCount - 1) / PageCount;
        // Current page is one-based: a begin index of 12 gives 12 / 6 + 1 = 3, shown as "3/3" when
        // there are 13 groups.
        m_LabelPage.text = (m_BeginIndex / PageCount + 1) + "/" + pages;
    }

    private void OnGetGroupList(GameMsgBase msg)
    {
        GameMsg_S2C_SendDanceGroupInfoList res = msg as GameMsg_S2C_SendDanceGroupInfoList;
        if (res != null)
        {
            m_BeginIndex = res.m_nBeginIndex;
            m_Total = res.m_nTotal;
            m_GroupList = res.m_GroupInfoList;
            ShowGroupList();
        }
    }

    private void OnGetGroupListByName(GameMsgBase msg)
    {
        GameMsg_S2C_GetDanceGroupInfoByNameResult res = msg as GameMsg_S2C_GetDanceGroupInfoByNameResult;
        if (res != null)
        {
            // A name search always reads as page one; its total still sets the page count.
            m_BeginIndex = 0;
            m_Total = res.m_nTotal;
            m_GroupList = res.m_GroupInfoList;
            ShowGroupList();
        }
    }

    /// <summary>
    /// The replies name no group, so on success the page is asked for again and its rows show
    /// the applications as the server holds them.
    /// </summary>
    private void OnApplyResult(GameMsgBase msg)
    {
        GameMsg_S2C_RequestEnterDanceGroupResult res = msg as GameMsg_S2C_RequestEnterDanceGroupResult;
        if (res != null && res.m_nResult != (ushort)ApplyEnterDanceGroupResult.Success)
        {
            // The tip text is looked up by the result code, so a result of 3 reads the tip
            // "DanceGroup_ApplyError_3".
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_ApplyError_" + res.m_nResult));
        }
        else if (res != null)
        {
            // The reply names no group, so the page at the current begin index is fetched again to
            // redraw the rows.
            RequestGroupList(m_BeginIndex);
        }
    }

    private void OnCancelApplyResult(GameMsgBase msg)
    {
        GameMsg_S2C_CancelRequestEnterDanceGroupResult res = msg as GameMsg_S2C_CancelRequestEnterDanceGroupResult;
        // Zero is success here; any other code picks its tip by number as with applying.
        if (res != null && res.m_nResult != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_CancelApplyRes_" + res.m_nResult));
        }
        else if (res != null)
        {
            RequestGroupList(m_BeginIndex);
        }
    }

    private void OnCreateResult(GameMsgBase msg)
    {
        GameMsg_S2C_CreateDanceGroupResult res = msg as GameMsg_S2C_CreateDanceGroupResult;
        if (res == null)
        {
            return;
        }
        // On success only the panel closes; the buttons change when the window is refreshed.
        if (res.m_nResult == 0)
        {
            m_CreatePanel.SetActive(false);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_CreateRes_" + res.m_nResult));
        }
    }

    private void OnClickPrevPageBtn()
    {
        // The check keeps the unsigned index from wrapping: 0 - 6 as a uint would become a huge
        // begin index.
        if (m_BeginIndex >= PageCount)
        {
            RequestGroupList(m_BeginIndex - PageCount);
        }
    }

    private void OnClickNextPageBtn()
    {
        // With 13 groups, index 6 moves to 12 because 12 < 13; at 12, 18 is not below 13 and
        // nothing is sent.
        if (m_BeginIndex + PageCount < m_Total)
        {
            RequestGroupList(m_BeginIndex + PageCount);
        }
    }

    /// <summary>
    /// An empty name lists the recommended groups again.
    /// </summary>
    private void OnClickSearchBtn()
    {
        // Spaces alone count as empty, and the trimmed name is what the server receives.
        string name = m_InputSearch.text.Trim();
        if (string.IsNullOrEmpty(name))
        {
            RequestGroupList(0);
            return;
        }
        GameMsg_C2S_GetDanceGroupInfoByName msg = new GameMsg_C2S_GetDanceGroupInfoByName();
        msg.m_nBeginIndex = 0;
        msg.m_nCount = PageCount;
        msg.m_nGroupName = name;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult);
    }

    private void OnClickCreateBtn()
    {
        // Each opening of the panel starts with blank name and intro fields.
        m_InputGroupName.text = string.Empty;
        m_InputGroupIntro.text = string.Empty;
        m_CreatePanel.SetActive(true);
    }

    /// <summary>
    /// A group needs a name; an empty one is refused with a tip.
    /// </summary>
    private void OnClickCreateConfirmBtn()
    {
        string name = m_InputGroupName.text.Trim();
        if (string.IsNullOrEmpty(name))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_CreateEmptyName"));
            return;
        }
        GameMsg_C2S_CreateDanceGroup msg = new GameMsg_C2S_CreateDanceGroup();
        msg.m_strGroupName = name;
        // The intro goes untrimmed and may be empty; only the name is required.
        msg.m_GroupIntro = m_InputGroupIntro.text;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_CreateDanceGroupResult);
    }

    private void OnClickCreateCancelBtn()
    {
        m_CreatePanel.SetActive(false);
    }

    private void OnClickMyGroupBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_mydancegroup, UIID, UIID);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
}
