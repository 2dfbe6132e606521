using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using UnityEngine;

/// <summary>
/// 情侣请求UI, opened from the message box (CoupleApplyResData): a player's couple request, which
/// the main player accepts or refuses, or the answer to the main player's own request (agreed, or
/// refused with the other's reason), which is only read.
/// </summary>
public class CoupleUI_AcceptCtrl : UIWnd
{
    // The reason sent with a refusal the player makes (MainLogic's refusal of a blacklisted player
    // is reason 1).
    private const int REFUSE_REASON = 0;

    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private GameObject m_BtnAccept;
    [SerializeField]
    private GameObject m_BtnRefuse;
    [SerializeField]
    private GameObject m_BtnOK;

    private CoupleApplyResData m_Data;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_couple_accept; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_Data = (CoupleApplyResData)wndData.ExData;
        if (!m_Data.m_IsResult)
        {
            m_Content.text = SystemTips.GetTipsContent("Couple_ApplyContent", string.Empty, m_Data.m_RoleName);
        }
        else if (m_Data.m_IsAgree)
        {
            m_Content.text = SystemTips.GetTipsContent("Couple_ApplyAgree", string.Empty, m_Data.m_RoleName);
        }
        else
        {
            m_Content.text = SystemTips.GetTipsContent("Couple_ApplyRefuse", string.Empty, m_Data.m_RoleName, m_Data.m_Reason);
        }
        m_BtnAccept.SetActive(!m_Data.m_IsResult);
        m_BtnRefuse.SetActive(!m_Data.m_IsResult);
        m_BtnOK.SetActive(m_Data.m_IsResult);
        base.OnShowWnd(wndData);
    }

    private void OnClickAccept()
    {
        GameMsg_C2S_AcceptCoupleApply msg = new GameMsg_C2S_AcceptCoupleApply();
        msg.m_RoleId = m_Data.m_RoleId;
        NetworkMgr.SendMsg(msg);
        UIMgr.CloseUI(this);
    }

    private void OnClickRefuse()
    {
        GameMsg_C2S_RefuseCoupleApply msg = new GameMsg_C2S_RefuseCoupleApply();
        msg.m_RoleId = m_Data.m_RoleId;
        msg.m_Reason = CoupleData.GetRefuseReason(REFUSE_REASON);
        NetworkMgr.SendMsg(msg);
        UIMgr.CloseUI(this);
    }

    private void OnClickOK()
    {
        UIMgr.CloseUI(this);
    }
}
