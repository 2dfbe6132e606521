using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

/// <summary>
/// The special mall's window. Its pages send their list and buy requests through it; pages and
/// counts go out as the server's ushorts. It opens on the limited-edition page and hands it the
/// pages the server sends.
/// </summary>
public class MallSpecialUI_Control : UIWnd
{
    [SerializeField] private MallSpecialUI_LimitedEdition m_LimitedEdition;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_specialmall; }
    }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLimitedEditionListRes, OnLimitedEditionList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLimitedEditionBuyItemRes, OnLimitedEditionBuyItem);
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (m_LimitedEdition != null)
        {
            m_LimitedEdition.InitLimitedEdition();
        }
        base.OnShowWnd(wndData);
    }

    private void OnLimitedEditionList(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLimitedEditionListRes res = msg as GameMsg_S2C_RequestLimitedEditionListRes;
        if (res != null && m_LimitedEdition != null)
        {
            if (res.m_bSearch)
            {
                m_LimitedEdition.ShowLimitedEditionSearchPage(res.m_strKeywords, res.m_nPage, res.m_nTotal, res.m_Items);
            }
            else
            {
                m_LimitedEdition.ShowLimitedEditionPage(res.m_nPage, res.m_nTotal, res.m_Items);
            }
        }
    }

    /// <summary>
    /// A buy is done: the page is asked for again and the money shown again, as the refresh does.
    /// </summary>
    private void OnLimitedEditionBuyItem(GameMsgBase msg)
    {
        if (m_LimitedEdition != null)
        {
            m_LimitedEdition.RequestLimitedEditionCurPage();
            m_LimitedEdition.SetMoney();
        }
    }

    /// <summary>
    /// The close button, as the other shops' windows close.
    /// </summary>
    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    public void RequestLimitedEditionPage(bool isSearch, string keywords, int page, int count)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestLimitedEditionList
        {
            m_bSearch = isSearch, m_strKeywords = keywords, m_nPage = (ushort)page, m_nCount = (ushort)count
        });
    }

    public void RequestLimitedEditionBuyItem(ushort index, uint itemId)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestLimitedEditionBuyItem { m_nIndex = index, m_nItemID = itemId });
    }

    public void RequestGroupBuyingPage(bool isSearch, string keywords, int page, int count)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestGroupBuyingList
        {
            m_bSearch = isSearch, m_strKeywords = keywords, m_nPage = (ushort)page, m_nCount = (ushort)count
        });
    }

    public void RequestGroupBuyingBuyItem(uint itemId, uint count)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestGroupBuyingBuyItem { m_nItemID = itemId, m_nCount = count });
    }

    public void RequestAuctionPage(bool isSearch, string keywords, int page)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestAuctionList { m_bSearch = isSearch, m_strKeywords = keywords, m_nPage = (ushort)page });
    }

    /// <summary>
    /// The balance is short: offers to recharge, as the mall's cart does.
    /// </summary>
    public void QueryWhetherNeedCharge()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_AskForCharge"), SystemTips.GetTipsContent("All_Recharge"), AskForCharge, null);
    }

    private void AskForCharge()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }
}
