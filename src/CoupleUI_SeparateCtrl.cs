using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using UnityEngine;

/// <summary>
/// 分手UI: asks whether to leave the main player's couple, opened from the personal board and the
/// wedding bless card. A married couple is divorced, any other separated; the success replies
/// clear CoupleData (MainLogic), a refusal's tip is IntimacyLogic's.
/// </summary>
public class CoupleUI_SeparateCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_Content;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_couple_separate; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        string key = CoupleData.m_MyCoupleInfo.m_HasMarried ? "Couple_DivorceConfirm" : "Couple_SeparateConfirm";
        m_Content.text = SystemTips.GetTipsContent(key, string.Empty, CoupleData.CoupleName);
        base.OnShowWnd(wndData);
    }

    private void OnClickOK()
    {
        if (CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            GameMsg_C2S_RequestDivorce msg = new GameMsg_C2S_RequestDivorce();
            msg.m_TargetId = CoupleData.CoupleRoleId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestDivorceSuc, GameMsgType.MSG_S2C_RequestDivorceFail);
        }
        else
        {
            GameMsg_C2S_RequestSeparate msg = new GameMsg_C2S_RequestSeparate();
            msg.m_TargetId = CoupleData.CoupleRoleId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestSeparateSuc, GameMsgType.MSG_S2C_RequestSeparateFail);
        }
        UIMgr.CloseUI(this);
    }

    private void OnClickCancel()
    {
        UIMgr.CloseUI(this);
    }
}
