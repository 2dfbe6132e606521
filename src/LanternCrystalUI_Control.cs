/*
 * Opens the lantern crystal trade window. When shown, it asks the server for VIP crystal purchase
 * info and keeps a loading animation running until the reply comes back. The reply then fills the
 * VIP remaining-count label and rebuilds the trade list. Purchase success and failure replies each
 * end in an OK tip box. The server message handlers are registered in Start, and hiding the window
 * clears the cached lantern crystal info.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Lantern;

public class LanternCrystalUI_Control : UIWnd 
    {

	[SerializeField]
	private LanternCrystal_TradeList m_TradeList;

	[SerializeField]
	private UILabel m_LblVipRemain;

	[SerializeField]
	private GameObject m_LoadingAni;

    public override PrideLor.Client.Common.UIFlag UIID
	{
		get
		{
			return PrideLor.Client.Common.UIFlag.ui_lanterncrystaltrade;
		}
	}

    public override void OnShowWnd(WndData wndData)
    {
        // The loading animation stays visible until OnGetVipBuyCrystalInfoResult hides it after
        // the server reply.
        m_LoadingAni.SetActive(true);
		GameMsg_C2S_GetVipBuyCrystalInfo msg = new GameMsg_C2S_GetVipBuyCrystalInfo();
        NetworkMgr.SendMsg(msg);

		base.OnShowWnd(wndData);
	}

    public override void OnHideWnd()
    {
    	// Clearing the cached crystal info means the next show depends on a fresh server reply.
    	LanternData.ClearLanternCrystalInfo();
		base.OnHideWnd();
	}

    private void Start()
    {
		// The info and success handlers ignore the message argument and read their values from
		// LanternData instead.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, OnGetVipBuyCrystalInfoResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalSuc, OnBuyCrystalSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalFail, OnBuyCrystalFail);
	}

    private void OnGetVipBuyCrystalInfoResult(GameMsgBase msg)
    {
        RefreshVipLbl();

        m_TradeList.InitTypeList();
        m_LoadingAni.SetActive(false);
    }

    private void RefreshVipLbl()
    {
        // The label comes from a tip template filled with remaining and maximum counts, for
        // example remaining 3 of max 5.
        string remainVipCount = LanternData.RemainVipTradeCount.ToString();
        string vipMaxCount = LanternData.m_CrystalTradeVipMaxCount.ToString();
        string hitStr = SystemTips.GetTipsContent("Lantern_Count_Enough", string.Empty, remainVipCount, vipMaxCount);

        m_LblVipRemain.text = hitStr;
    }

    private void OnClickCloseBtn()
    {
		UIMgr.CloseUI(this);
	}

    private void OnBuyCrystalSuc(GameMsgBase msg)
    {
        RefreshVipLbl();
        string hitStr = string.Empty;
        // When the current crystal count equals the maximum, a dedicated max tip replaces the
        // count-based success tip.
        if (LanternData.m_CurCrystalCount == LanternData.m_MaxCrystalCount)
        {
            hitStr = SystemTips.GetTipsContent("LanternCrystal_TradeMax");
        }
        else
        {
            hitStr = SystemTips.GetTipsContent("LanternCrystal_TradeSuc", string.Empty, LanternData.m_CurCrystalCount.ToString(), LanternData.m_MaxCrystalCount.ToString());
        }

        TipsBoxMgr.ShowOKTipsBox(hitStr);
    }

    private void OnBuyCrystalFail(GameMsgBase msg)
    {
        // The as-cast yields null for any other message type, and then no box is shown.
        GameMsg_S2C_BuyCrystalFail realMsg = msg as GameMsg_S2C_BuyCrystalFail;
        if (realMsg != null)
        {
            string hitStr = SystemTips.GetTipsContent(realMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(hitStr);
        }
    }
}
