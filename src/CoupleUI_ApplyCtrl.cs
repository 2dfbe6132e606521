using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using UnityEngine;

/// <summary>
/// 情侣申请UI: asks a player (CoupleApplyData, from a room's or the amusement hall's player menu)
/// to become the main player's couple. The window stays until the server has sent the request on;
/// a refusal's tip is IntimacyLogic's.
/// </summary>
public class CoupleUI_ApplyCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_TargetName;

    private CoupleApplyData m_ApplyData;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_couple_apply; }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendCoupleApplySuc, OnSendCoupleApplySuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_ApplyData = (CoupleApplyData)wndData.ExData;
        m_TargetName.text = m_ApplyData.m_RoleName;
        base.OnShowWnd(wndData);
    }

    private void OnClickSubmit()
    {
        GameMsg_C2S_SendCoupleApply msg = new GameMsg_C2S_SendCoupleApply();
        msg.m_TargetId = m_ApplyData.m_RoleId;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendCoupleApplySuc, GameMsgType.MSG_S2C_SendCoupleApplyFail);
    }

    private void OnClickCancel()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnSendCoupleApplySuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Couple_ApplySuc", string.Empty, m_ApplyData.m_RoleName));
        UIMgr.HideUI(UIID);
    }
}
