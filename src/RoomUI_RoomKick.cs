/*
 * Popup window ui_roomkick that shows a player's name, coloured by VIP level, from a RoomKickInfo
 * passed as window data. Confirm, cancel and view-info all close it, and view-info first requests
 * that player's info card.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Data.VIP;

public class RoomUI_RoomKick : UIWnd
{
    [SerializeField]
    UILabel m_LabelRoleName = null;

    // 相关的数据
    RoomKickInfo m_data;

    #region 实现方法

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_roomkick;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // The caller must pass a RoomKickInfo, because any other type throws
            // InvalidCastException; when no data is given, m_data keeps its previous value.
            m_data = (RoomKickInfo)wndData.ExData;
            InitData();
        }

        base.OnShowWnd(wndData);
    }

    #endregion

    void OnConfirmClick()
    {
        HideMe();
    }

    void OnCancelClick()
    {
        HideMe();
    }

    void HideMe()
    {
        UIMgr.HideUI(UIID);
    }

    void InitData()
    {
        m_LabelRoleName.text = m_data.m_strRoleName;

        // VIP
        ushort vipLv = 0;
        // The VIP flag with level 0, or a level without the flag, both fall back to level 0 for
        // the name colour.
        if (m_data.m_bIsVIP && m_data.m_nVIPLevel > 0)
        {
            vipLv = m_data.m_nVIPLevel;
        }
        m_LabelRoleName.color = VIPData.GetVIPNameColor(vipLv);
    }

    // 查看信息按钮
    void ScanInfoClickEvent()
    {
        // Uses the m_data set by the last OnShowWnd call that carried data.
        MainLogic.RequestViewInfocard(m_data.m_nRoleID);
        HideMe();
    }
}
