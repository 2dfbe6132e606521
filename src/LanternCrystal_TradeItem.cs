/*
 * Draws one crystal trade offer as a cell inside a draggable grid and handles buying it. The grid
 * drives the cell through OnCellCreate, OnCellAdd and OnCellShow, and the shown offer is cached in
 * m_TradeInfo. A buy click opens a yes/no box, then PayUtility checks the player's money. On
 * success the trade index goes to the server. Otherwise the player is offered a recharge if
 * recharging is enabled.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;

public class LanternCrystal_TradeItem : MonoBehaviour 
{
	[SerializeField]
	private UISprite m_TradeIcon;

	[SerializeField]
	private UILabel m_TradeDetial;

	[SerializeField]
	private UILabel m_TradePrice;

	[SerializeField]
	private UILabel m_TradeVipPrice;

	[SerializeField]
	private UIDragPanelContents m_DragContent;

	[SerializeField]
	private UISprite m_TradePriceType;

	[SerializeField]
	private UISprite m_TradeVipPriceType;
	
	/// <summary>
	/// This holds the server-side index of the offer; DoConfirm sends it and OnCellShow compares
	/// it.
	/// </summary>
	private byte m_TradeIndex;

	private LanternCrystalTradeInfo m_TradeInfo;

	private void SetTradeInfo(LanternCrystalTradeInfo info)
    {
    	// For null info the error is logged and the cell keeps whatever it showed before.
    	if(info == null)
        {
            Debug.Log("Set Trade Info Error: info is null:");
            return;
        }

    	m_TradeIcon.spriteName = info.m_IconName;
        // The icon is rescaled to match the size of the newly assigned sprite in its atlas.
        m_TradeIcon.cachedTransform.localScale = GlobalFunc.SpriteScale(m_TradeIcon.atlas, m_TradeIcon.spriteName);
        
        // A count of -1 shows "Max". Any other negative count leaves the detail label unchanged.
        if(info.m_CrystalCount >= 0)
        {
        	m_TradeDetial.text = SystemTips.GetTipsContent("LanternCrystal_Crystal", string.Empty, info.m_CrystalCount.ToString());
        }
        else if(info.m_CrystalCount == -1)
        {
        	m_TradeDetial.text = "Max";
        }

        m_TradePrice.text = info.m_Price.ToString();
        m_TradeVipPrice.text = info.m_VipPrice.ToString();
        m_TradeIndex = info.m_TradeIndex;

        m_TradePriceType.spriteName = GetMoneySpriteName();
        m_TradeVipPriceType.spriteName = GetMoneySpriteName();

        m_TradeInfo = info;
    }

    private void OnCellCreate(System.Collections.Generic.List<System.Object> attachData)
    {
		// Index 1 holds the drag panel because TradeList.Awake attaches the control first and the
		// drag panel second.
		UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];

		m_DragContent.draggablePanel = dragPanel;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    private void OnCellShow(System.Object refreshData)
    {
        LanternCrystalTradeInfo tradeInfo = (LanternCrystalTradeInfo)refreshData;

        if (tradeInfo != null)
        {
            // The cell is rebuilt only when the offer object or its index changed, so reused cells
            // showing the same offer skip redundant work.
            if(m_TradeInfo == null || !System.Object.ReferenceEquals(m_TradeInfo, tradeInfo) || m_TradeIndex != tradeInfo.m_TradeIndex)
            {
                SetTradeInfo(tradeInfo);
            }
        }
    }

    private void OnClickBuyBtn()
    {
        GlobalFunc.SendUmengEventName("mofa_sd_pay_tili");
        if(m_TradeInfo != null)
        {
            // The VIP price applies while any VIP trades remain; for example, a remaining count of
            // 0 selects m_Price.
            uint tradePrice = LanternData.RemainVipTradeCount > 0 ? m_TradeInfo.m_VipPrice : m_TradeInfo.m_Price;
            string hitStr = SystemTips.GetTipsContent("LanternCrystal_BuyCrystal", string.Empty, tradePrice.ToString(), GetMoneyName(), m_TradeInfo.m_CrystalCount.ToString());
            TipsBoxMgr.ShowYesNoTipsBox(hitStr, DoBuyCrystal);
        }
    }

    private void DoBuyCrystal()
    {
        // The price is recomputed from LanternData when the player confirms, so it reflects the
        // VIP count at that moment.
        uint tradePrice = LanternData.RemainVipTradeCount > 0 ? m_TradeInfo.m_VipPrice : m_TradeInfo.m_Price;

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if(mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            // RequestRecharge and DoConfirm are passed to CheckMoney as callbacks, together with
            // two tip keys and the lantern trade money type.
            PayUtility.CheckMoney(LanternData.m_CrystallTradeMoneyType, mainPlayer.RoleAttr, 
                tradePrice, RequestRecharge, DoConfirm, "Ceremony_NotEnoughMBbind", "Ceremony_NotEnoughGlodCoin");
        }
    }

    private void DoConfirm()
    {
        GameMsg_C2S_RequestBuyCrystal msg = new GameMsg_C2S_RequestBuyCrystal();
        // The server identifies the chosen offer by the index stored in the last SetTradeInfo
        // call.
        msg.m_TradeIndex = m_TradeIndex;
        NetworkMgr.SendMsg(msg);
    }

    private string GetMoneyName()
    {
        Money_Type type = (Money_Type)LanternData.m_CrystallTradeMoneyType;
        return SystemTips.GetTipsContent(CommonFunc.GetMoneyName(type));
    }

    private string GetMoneySpriteName()
    {
        string spriteName = null;
        Money_Type type = (Money_Type)LanternData.m_CrystallTradeMoneyType;
        spriteName = CommonFunc.GetMallCoinSpriteName(type);

        return spriteName;
    }

    private void RequestRecharge()
    {
        string hintStr = string.Empty;
        //检查是否开放充值
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) &&
            SystemSetting.IsOpenCharge())
        {
            hintStr = SystemTips.GetTipsContent("Ceremony_NotEnoughMB");
            string rechargeName = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(hintStr, rechargeName, DoRecharge);
        }
        else
        {
            hintStr = SystemTips.GetTipsContent("Ceremony_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(hintStr);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }
}
