using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SwitchLine;
using UnityEngine;

/// <summary>
/// 换线UI, opened from the world screen: the line the main player is on, and the number of the
/// line to move to, asked for as the dance group screen asks for its ceremony's line (a line
/// that is no number is refused with the switch's error text). A refused switch is told by
/// RoomLogic; a switch made enters the world again on the new line.
/// </summary>
public class SwitchLineUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_CurLine;
    [SerializeField]
    private UIInput m_InputLine;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_switchline; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_CurLine.text = CommonLogicData.MainPlayer.RoleAttr.CurLineName;
        m_InputLine.text = string.Empty;
        base.OnShowWnd(wndData);
    }

    private void OnClickOK()
    {
        int lineId;
        if (!int.TryParse(m_InputLine.text, out lineId))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_Error"));
            return;
        }
        GameMsg_C2S_SwitchLine msg = new GameMsg_C2S_SwitchLine();
        msg.m_LineId = lineId;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
        UIMgr.CloseUI(this);
    }

    private void OnClickCancel()
    {
        UIMgr.CloseUI(this);
    }
}
