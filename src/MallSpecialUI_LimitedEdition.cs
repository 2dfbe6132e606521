/*
 * Drives the limited-edition tab of the special mall: currency labels, title, sale countdown, page
 * navigation, keyword search and purchase confirmation. Page data is requested through
 * m_Control.RequestLimitedEditionPage, either by a list unit calling RequestSearch or by the
 * search, cancel and go-to handlers. It comes back through ShowLimitedEditionPage or
 * ShowLimitedEditionSearchPage, which pass it to the unit stored in m_RequestUnit through the
 * InitList coroutine. A purchase runs from RequestBuyItem (confirmation box) to DoBuyItem (payment
 * step) to DoBuy (buy request). Update drives the countdown from
 * MallSpecialData.m_LimitedEditionCD and notices when the page input loses focus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;


public class MallSpecialUI_LimitedEdition : NetMonoBehaviour
{
	[SerializeField] private MallSpecialUI_Control 		m_Control;
	[SerializeField] private MallSpecialUI_Search 		m_Search;
	[SerializeField] private MallSpecialUI_LimitedEditionList		m_LimitedEditionList;
    [SerializeField] private UILabel        m_Title;
    [SerializeField] private UILabel		m_CountDown;
	[SerializeField] private UILabel		m_Page;
	[SerializeField] private UIInput		m_InputPage;
    [SerializeField] private UIImageButton  m_SearchBtn;
    [SerializeField] private UIImageButton  m_CancelSearchBtn;
	[SerializeField] private UILabel 		m_MCount;
	[SerializeField] private UILabel 		m_BMCount;
	[SerializeField] private UILabel 		m_GoldCount;

	private bool 	m_NeedCountDown;
    private bool    m_IsInput;

    /// <summary>
    /// Rows per page, learned from the last unit that requested data. It is 0 until then, so the
    /// search, cancel and go-to requests fall back to 1.
    /// </summary>
    private int     m_PerPageCount;
    /// <summary>
    /// Page count passed to the list whenever it is (re)initialised.
    /// </summary>
    private int     m_PageCount = 2;
    /// <summary>
    /// Total page count from the last InitList, used to clamp typed page numbers.
    /// </summary>
    private int     m_TotlePage;
    
    private string  m_SearchKeywords = string.Empty;
	
	/// <summary>
	/// Set by InitLimitedEdition; InitList waits for it before filling the unit.
	/// </summary>
	private bool    m_ListInit;

	/// <summary>
	/// The unit waiting for data; results that arrive while it is null are dropped.
	/// </summary>
	private MallSpecialUI_LimitedEditionUnit m_RequestUnit;

    private GameTime    mGT = new GameTime();
	
	private bool    m_IsSearching;
	
	public void InitLimitedEdition()
	{
        SetMoney();
        // The countdown stays off until a page has been shown, because InitList calls
        // CheckCountDown(true). For the End state or a state that is not open, this call also sets
        // the fixed status text.
        CheckCountDown(false);
        m_IsSearching = false;
        m_SearchKeywords = string.Empty;
        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);
        m_PageCount = 2;
        m_LimitedEditionList.ReinitList(m_PageCount);
        m_ListInit = true;
	}
	
	public void SetMoney()
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			m_MCount.text = player.RoleAttr.Pt.ToString();
			m_BMCount.text = player.RoleAttr.PtBind.ToString();
			m_GoldCount.text = player.RoleAttr.Money.ToString();
		}
	}

    public void RequestLimitedEditionCurPage()
    {
        if (m_LimitedEditionList.HasInit)
        {
            m_LimitedEditionList.RefreshCurrent();
        }
    }

	public void DestorySearch(MallSpecialUI_LimitedEditionUnit leUnit)
	{
		// Clears the pending unit whatever unit is passed in.
		m_RequestUnit = null;
	}

	public void RequestSearch(MallSpecialUI_LimitedEditionUnit leUnit)
	{
		m_RequestUnit = leUnit;
        // Remembers the unit and its row count. The request carries the current search mode and
        // keywords, so paging during a search stays within the search results.
        m_PerPageCount = leUnit.LimitedEditionItemCount;
		m_Control.RequestLimitedEditionPage(m_IsSearching, m_SearchKeywords, leUnit.LimitedEditionPage, leUnit.LimitedEditionItemCount);
	}
    
    public void RequestSearchItem(string keywords)
    {
        int tmpLeCount = (m_PerPageCount > 0) ? m_PerPageCount : 1;
        // A new keyword search always starts from page 0.
        m_Control.RequestLimitedEditionPage(true, keywords, 0, tmpLeCount);
    }
    
	public void RequestBuyItem(ushort index, uint itemid, ushort count, int matune, uint price, byte paytype)
	{
		string tmpItemName = ItemDataMgr.GetItemNameAndCount(itemid, count, matune);
		string tmpStrPay = string.Empty;
		// Pay codes 1, 4 and 3 select a currency name for the prompt; any other code leaves it
		// empty.
		if (paytype == 1)
		{
			tmpStrPay = SystemTips.GetTipsContent("SpecialMall_M");
		}
		else if (paytype == 4)
		{
			tmpStrPay = SystemTips.GetTipsContent("SpecialMall_BM");
		}
		else if (paytype == 3)
		{
			tmpStrPay = SystemTips.GetTipsContent("SpecialMall_Gold");
		}
		
		string tmpTxtCost = SystemTips.GetTipsContent("SpecialMall_ConfirmBuy", string.Empty, price.ToString(), tmpStrPay, tmpItemName);
		// count and matune only shape the displayed item name. The buy info carries index, item
		// id, price and pay type, and DoBuyItem receives it once the player confirms.
		MallSpecialBuyInfo info = new MallSpecialBuyInfo();
		info.m_Index = index;
		info.m_ItemID = itemid;
		info.m_Price = price;
		info.m_Paytype = paytype;
		TipsBoxMgr.ShowYesNoTipsBox(tmpTxtCost, DoBuyItem, info);
	}
	
	void Start()
	{
        // Each list response from the server refreshes the title from MallSpecialData.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLimitedEditionListRes, OnRefreshLimitedEditionState);
	}

    private void OnRefreshLimitedEditionState(GameMsgBase msg)
    {
        m_Title.text = MallSpecialData.m_LimitedEditionTitle;
    }
	
	private void DoBuyItem(object ob)
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		// Does nothing without buy info or a main player. Otherwise it passes the info, the
		// player's Pt, Money and PtBind, the controller's QueryWhetherNeedCharge and DoBuy to
		// PayUtility.OnPayOff.
		if (ob != null && player != null)
		{
			MallSpecialBuyInfo info = (MallSpecialBuyInfo)ob;
			GoodsPrice gold = new GoodsPrice(player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind);
			PayUtility.OnPayOff(info, gold, m_Control.QueryWhetherNeedCharge, DoBuy);
		}
	}
	
	private void DoBuy(object ob)
	{
		MallSpecialBuyInfo info = (MallSpecialBuyInfo)ob;
		// Only the index and item id are sent with the buy request.
		m_Control.RequestLimitedEditionBuyItem(info.m_Index, info.m_ItemID);
	}
	
	public void ShowLimitedEditionPage(ushort page, ushort totle, List<LimitedEditionItem> itemList)
	{
        // Any normal page result leaves search mode and restores the search button.
        m_IsSearching = false;
        m_SearchKeywords = string.Empty;
        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);

		if (m_RequestUnit != null)
		{
			StartCoroutine(InitList(page, totle, itemList));
		}
	}
    
    public void ShowLimitedEditionSearchPage(string keywords, ushort page, ushort totle, List<LimitedEditionItem> itemList)
    {
        // An empty search result keeps the current list and search state and only shows a tip. A
        // non-empty result closes the search panel and enters search mode with these keywords.
        if (itemList.Count > 0)
        {
            m_Search.gameObject.SetActive(false);
            m_IsSearching = true;
            m_SearchKeywords = keywords;
            m_SearchBtn.gameObject.SetActive(false);
            m_CancelSearchBtn.gameObject.SetActive(true);
            if (m_RequestUnit != null)
            {
                StartCoroutine(InitList(page, totle, itemList));
            }
        }
        else
        {
            string tips = SystemTips.GetTipsContent("SpecialMall_SearchNull");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }
	
	private IEnumerator InitList(ushort page, ushort totle, List<LimitedEditionItem> itemList)
	{
		// Polls once per frame, so a result that arrives before InitLimitedEdition is applied only
		// after the list exists.
		while (!m_ListInit)
		{
			yield return null;
		}
		
		m_RequestUnit.InitLimitedEditions(page, totle, itemList);
        int tmpLeTotalCount = totle;
        int tmpLePageCount = m_RequestUnit.LimitedEditionItemCount;
        // Ceiling division with 0 raised to 1: 9 items at 4 per page give 3 pages, and 0 items
        // give 1 page.
        m_TotlePage = (tmpLeTotalCount % tmpLePageCount == 0) ? tmpLeTotalCount / tmpLePageCount : tmpLeTotalCount / tmpLePageCount + 1;
        if (m_TotlePage == 0)
        {
            m_TotlePage += 1;
        }
        
        // Clamps only the displayed page. For example, page index 5 with 3 pages shows as 3/3, and
        // the label is 1-based.
        if (page + 1 > m_TotlePage)
        {
            page = (ushort)(m_TotlePage - 1);
        }
        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, (page + 1).ToString(), m_TotlePage.ToString());
		m_InputPage.text = string.Empty;
        // The countdown starts once a page is on screen.
        CheckCountDown(true);
	}
    
    private void OnClickSearchBtn()
    {
        m_Search.gameObject.SetActive(true);
        m_Search.InitSearch(MallSpecialSearchType.LimitedEdition);
    }
    
    private void OnClickCancelSearchBtn()
    {
        // Leaving search requests unfiltered page 0; the normal-page reply then restores the
        // search button.
        int tmpLeCount = (m_PerPageCount > 0) ? m_PerPageCount : 1;
        m_Control.RequestLimitedEditionPage(false, string.Empty, 0, tmpLeCount);
    }
    
     private void OnClickRefreshBtn()
    {
        if (m_LimitedEditionList.HasInit)
        {
            m_LimitedEditionList.RefreshCurrent();
        }
    }
	
	private void OnClickGoToBtn()
	{
		if (!string.IsNullOrEmpty(m_InputPage.text))
		{
            int tmpLePage = 0;
            try 
            {
                // The text is 1-based and has usually been clamped to 1..m_TotlePage by
                // OnFinishInput. A value that fails to convert leaves tmpLePage at 0.
                tmpLePage = System.Convert.ToInt32(m_InputPage.text);
            }   
            catch (System.FormatException e)
            {
				Debug.LogWarning("Pleas input number! " + e.ToString());
            }
            catch (System.Exception e)
            {
                Debug.LogWarning(e.ToString());
            }

            int tmpLePageCount = (m_PerPageCount > 0) ? m_PerPageCount : 1;
            // Subtracting 1 turns the 1-based input into the 0-based page index.
            m_Control.RequestLimitedEditionPage(m_IsSearching, m_SearchKeywords, tmpLePage - 1, tmpLePageCount);
            m_InputPage.text = string.Empty;
		}
	}

    private void OnStartInput()
    {
        m_IsInput = true;
    }

    private void OnFinishInput()
    {
        m_IsInput = false;
        
        int tmpPage = 0;
        // Non-numeric text is cleared, and numbers are clamped to 1..m_TotlePage. With 3 pages,
        // for example, 7 becomes 3 and 0 becomes 1.
        bool tmpSuccess = int.TryParse(m_InputPage.text, out tmpPage);
        if (!tmpSuccess)
        {
            m_InputPage.text = string.Empty;
        }
        else
        {
            if (tmpPage < 1)
            {
                tmpPage = 1;
            }
            else if (tmpPage > m_TotlePage)
            {
                // If no page total is known yet, 1 is used.
                tmpPage = (m_TotlePage > 0) ? m_TotlePage : 1;
            }   
            m_InputPage.text = tmpPage.ToString();
        }
    }

	private void CheckCountDown(bool startCountDown)
	{
        // WaitBegin and OnSale follow the argument. End and any other state stop the countdown and
        // show a fixed message.
        if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.WaitBegin))
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.OnSale))
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.End))
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionFinish");
        }
        else
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionNotOpen");
        }
	}
	
	private void SetCountDownTime(float times)
	{
		if (times > 0.0f)
		{
            // The int cast drops fractions of a second.
            mGT.UpdateTime((int)times);

            // With at least a day left, the text shows days, hours and minutes; below a day, it
            // shows hours, minutes and seconds. The tip key depends on whether the sale is waiting
            // to begin or on sale, and other states leave the text unchanged.
            if (mGT.Day > 0)
            {
                if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.WaitBegin))
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionComingSoonCD_1", string.Empty, mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString());
                }
                else if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.OnSale))
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionOnSaleCD_1", string.Empty, mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString());
                }
            }
            else
            {
                if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.WaitBegin))
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionComingSoonCD_2", string.Empty, mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString());
                }
                else if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.OnSale))
                {
                    m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionOnSaleCD_2", string.Empty, mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString());
                }
            }
			
		}
		else 
		{
			// At zero the countdown stops. If the sale was still waiting to begin, the current
			// page is refreshed.
			m_NeedCountDown = false;
            if (MallSpecialData.m_LimitedEditionState == ((int)MallLimitedEditionState.WaitBegin))
            {
                RequestLimitedEditionCurPage();
            }
		}
	}
	
	void Update()
	{
		if (m_NeedCountDown)
		{
            SetCountDownTime(MallSpecialData.m_LimitedEditionCD);
		}

        // Input completion is found by polling: once the field loses selection after OnStartInput,
        // OnFinishInput validates and clamps the text.
        if (m_IsInput && !m_InputPage.selected)
        {
            OnFinishInput();
        }
	}
}
