using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using UnityEngine;

/// <summary>
/// 消息盒子UI, opened from the message box panel that the main screens dock: two tabs, the entries
/// that features leave in the box (rewards, requests, notices; an entry opens its window or calls
/// its target) and the info center's notices, each tab with its count of new ones.
/// </summary>
public class MsgBoxUI_Ctrl : UIWnd
{
    [SerializeField]
    private MsgBoxUI_TabItem m_MsgTab;
    [SerializeField]
    private MsgBoxUI_TabItem m_SnsTab;
    [SerializeField]
    private MsgBoxUI_ItemList m_ItemList;
    [SerializeField]
    private MsgBoxUI_Sns m_Sns;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_msgbox; }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_InfoCenterGetIDRes, OnInfoCenterGetIDRes);
    }

    public override void OnShowWnd(WndData wndData)
    {
        OnClickMsgTab();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        OnClickMsgTab();
        base.OnRefreshWnd();
    }

    private void RefreshCount()
    {
        int msgCount = MsgBoxData.MsgList.Count;
        m_MsgTab.SetNewMsgCount(msgCount);
        m_SnsTab.SetNewMsgCount(MsgBoxData.NewCountAll - msgCount);
    }

    private void OnClickMsgTab()
    {
        m_MsgTab.EnableLight(true);
        m_SnsTab.EnableLight(false);
        m_Sns.gameObject.SetActive(false);
        m_ItemList.gameObject.SetActive(true);
        m_ItemList.InitItemList();
        RefreshCount();
    }

    private void OnClickSnsTab()
    {
        m_MsgTab.EnableLight(false);
        m_SnsTab.EnableLight(true);
        m_ItemList.gameObject.SetActive(false);
        m_Sns.gameObject.SetActive(true);
        m_Sns.InitSns();
        RefreshCount();
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnInfoCenterGetIDRes(GameMsgBase msg)
    {
        m_Sns.RefreshSns();
    }
}
