using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// The window where a guest gives the couple a red envelope (ui_sendredenvelope), opened from the
/// wedding room with the couple's pair id: the typed amount goes to the server as a money
/// blessing of that pair, and the window closes once the server takes it. An amount that is not
/// a whole number above zero is refused with a tip.
/// </summary>
public class WeddingRoomUI_SendRedEnvelope : UIWnd
{
    [SerializeField]
    private UIInput m_InputValue;

    private uint m_PairID;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_sendredenvelope; }
    }

    protected override void Awake()
    {
        base.Awake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, OnMoneyBlessingPairSuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_PairID = (uint)wndData.ExData;
        }
        m_InputValue.text = string.Empty;
        base.OnShowWnd(wndData);
    }

    private void OnClickSend()
    {
        uint value;
        if (!uint.TryParse(m_InputValue.text.Trim(), out value) || value == 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Wedding_RedEnvelopeValueError"));
            return;
        }
        GameMsg_C2S_MoneyBlessingPair msg = new GameMsg_C2S_MoneyBlessingPair();
        msg.m_nCoupleID = m_PairID;
        msg.m_nRedEnvelopeValue = value;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, GameMsgType.MSG_S2C_BlessingError);
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnMoneyBlessingPairSuc(GameMsgBase msg)
    {
        UIMgr.HideUI(UIID);
    }
}
