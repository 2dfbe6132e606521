/*
 * Drives the limited-edition purchase panel. Showing the panel refreshes the three currency labels
 * and requests page 0 of the item list. Every outgoing request is a Hashtable keyed by "Type" and
 * passed to RequestLimitedEdition. Replies arrive through the "LimitedEditionBuyResult" message
 * and go to ShowLimitedEditionBuyResult, which branches on the same Type. A buy click from a row
 * becomes a SyncBuyInfo request, and its reply either reports an error code or updates the open
 * page and plays the result animation. The list's Loading flag is set before each request and
 * cleared when a result or failure arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using UnityEngine;
using DG.Tweening;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class MallSpecialUI_LimitedEdition : NetMonoBehaviour
{
	[SerializeField] private GameObject m_ItemDetail;

	[SerializeField] private UILabel m_AvailableJewel;

	[SerializeField] private UILabel m_AvailableDiamond;

	[SerializeField] private UILabel m_AvailableCoupon;

	[SerializeField] private MallSpecialUI_Search m_Search;

	/// <summary>
	/// Set on the first OnShow only. The first showing clears MallSpecialData's limited-edition
	/// cache, and later showings reuse the existing grid.
	/// </summary>
	private bool m_HasInit;

    //nType 0： 请求限购商品列表 1：请求购买
    private int nRequestType;

    /// <summary>
    /// Currency labels are refreshed before the request, so they show current values even while the
    /// list is still loading.
    /// </summary>
    public override void OnShow()
    {
        OnRefreshCurrency();
        if (m_HasInit)
        {
            // On a repeat showing the existing grid is made visible again and put into the loading
            // state before the new data is requested.
            m_LimitedEditionList.ShowList();
            m_LimitedEditionList.Loading = true;
            RequestSyncItems();
        }
        else
        {
            m_HasInit = true;
            MallSpecialData.ResetLimitedEditionCache();
            RequestSyncItems();
        }
    }

    #region Currency

    /// <summary>
    /// The D format specifier writes each value as plain decimal digits with no group separators,
    /// and it accepts only integral types.
    /// </summary>
    private void OnRefreshCurrency()
    {
        m_AvailableJewel.text = string.Format("{0:D}", CommonLogicData.MainPlayerJewel);
        m_AvailableDiamond.text = string.Format("{0:D}", MallData.MainPlayerDiamond);
        m_AvailableCoupon.text = string.Format("{0:D}", MallData.Coupon);
    }

    #endregion

    #region LimitedEditionList

	[SerializeField] private MallSpecialUI_LimitedEditionList m_LimitedEditionList;	
	
	#endregion

    /// <summary>
    /// Notifies the left-time observer with 0 if that network module is registered, then asks for
    /// page 0 of the item list with empty query bounds.
    /// </summary>
    public void RequestSyncItems()
    {
        MallLeftTimeObserver objMallLeftTimeObserver = NetworkMgr.GetModule(MallLeftTimeObserver.NetModuleDefine) as MallLeftTimeObserver;
        if (objMallLeftTimeObserver != null)
        {
            objMallLeftTimeObserver.S2C_NotificationLeftTime(0);
        }

        // Turning Loading on shows the spinner and blocking collider and stops the list's
        // auto-refresh countdown until the reply clears it.
        m_LimitedEditionList.Loading = true;

        //发送请求商品数据命令
        nRequestType = 0;
        Hashtable htbParam = new Hashtable();
        htbParam.Add("Type", LimitedEditionBuyType.Item);
        htbParam.Add("Page", 0);
        htbParam.Add("QueryBegin", "");
        htbParam.Add("QueryEnd", "");       
        RequestLimitedEdition(htbParam);
        LoadingSystem.allowWaiting = false;
    }

    /// <summary>
    /// Re-requests only the page cell that is currently shown, through the grid's RefreshCell.
    /// </summary>
    private void OnClickRefreshBtn()
    {
        m_LimitedEditionList.RefreshCurrent();
    }

	/// <summary>
	/// Always asks for page 0 with the same parameters as RequestSyncItems, but without the
	/// left-time notification.
	/// </summary>
	private void OnClickPrevPageBtn()
    {
		m_LimitedEditionList.Loading = true;

		DestorySearch(null);

		//发送请求商品数据命令
        nRequestType = 0;
        Hashtable htbParam = new Hashtable();
        htbParam.Add("Type", LimitedEditionBuyType.Item);
        htbParam.Add("Page", 0);
        htbParam.Add("QueryBegin", "");
        htbParam.Add("QueryEnd", "");
        RequestLimitedEdition(htbParam);
        LoadingSystem.allowWaiting = false;
    }

    #region 限购查询
    /// <summary>
    /// Acts only while the item-detail object is hidden. It clears every DragpanelItem row under
    /// the list before opening the search popup in LimitedEdition mode.
    /// </summary>
    private void OnClickSearchBtn()
    {
        if (m_ItemDetail != null)
        {
            if (!m_ItemDetail.activeInHierarchy)
            {
                DragpanelItem[] gbItems = m_LimitedEditionList.GetComponentsInChildren<DragpanelItem>();
                for (int i = 0; i < gbItems.Length; i++)
                {
                    gbItems[i].OnHideItem();
                }
                if (m_Search != null)
                {
                    m_Search.gameObject.SetActive(true);
                    m_Search.InitSearch(MallSpecialSearchType.LimitedEdition);
                }
            }
        }
    }

    //查询限购商品
    public void RequestSearchItem(string name_as)
    {
        // Called from MallSpecialUI_Search with the non-empty text the user typed. The SearchItem
        // branch of the result handler does nothing beyond clearing Loading.
        Hashtable htbParam = new Hashtable();
        htbParam.Add("Type", LimitedEditionBuyType.SearchItem);
        htbParam.Add("Name", name_as);
        RequestLimitedEdition(htbParam);
        LoadingSystem.allowWaiting = false;
    }

    private string m_strSearchName;

    public void RequestSearch(MallSpecialUI_LimitedEditionUnit cell)
    {
    }

    public void DestorySearch(MallSpecialUI_LimitedEditionUnit cell)
    {
    }
    /// <summary>
    /// Clearing Loading here restarts the 30-second auto-refresh when the state is 2. ReinitList(0)
    /// then rebuilds the grid; the page argument matters only on the grid's first initialisation.
    /// </summary>
    private void ResetCache()
    {
        m_LimitedEditionList.Loading = false;
        m_LimitedEditionList.ReinitList(0);
    }
    #endregion
    #region LimitedEditionSubmit

    /// <summary>
    /// Only nIndex is passed on, with state 1, so the buy request carries the row's index and no
    /// price or item data.
    /// </summary>
    public void RequestBuyItem(int nIndex, int nItemID, int nCount, int nMatune, int nPrice, byte byState)
	{
        //发送购买请求，请求修改状态
        ModifingStateRequest(nIndex, 1);
    }
    #region 不同请求的操作
    /// <summary>
    /// Sends nothing unless the limited-edition flag is on and the main player and its RoleAttr
    /// exist. "pos" is 1 for state 2, 2 for state 1, and is left out for any other state.
    /// </summary>
    private void ModifingStateRequest(int nIndex, int nState)
    {
        if (MallSpecialData.m_LimitedEditionIf)
        {
            PlayerBase pPlayer = CommonLogicData.MainPlayer;
            if (pPlayer != null && pPlayer.RoleAttr != null)
            {
                Hashtable requestParams = new Hashtable();
                requestParams.Add("Type", LimitedEditionBuyType.SyncBuyInfo);
                requestParams.Add("Index", nIndex);
                requestParams.Add("State", nState);
                if (MallSpecialData.m_LimitedEditionState == 2)
                    requestParams.Add("pos", 1);
                else if (MallSpecialData.m_LimitedEditionState == 1)
                    requestParams.Add("pos", 2);
                RequestLimitedEdition(requestParams);
                LoadingSystem.allowWaiting = false;
            }
        }
    }
    #endregion
    #endregion

    #region LimitedEditionBuy
    [SerializeField] private GameObject m_BuyConfirm;

    [SerializeField] private GameObject m_BuyResult;

    [SerializeField] private UILabel m_ResultContent;

    /// <summary>
    /// Loading is cleared before any checks, so a null or None reply still removes the spinner.
    /// </summary>
    void ShowLimitedEditionBuyResult(Hashtable htbParams)
    {
        m_LimitedEditionList.Loading = false;

        if (htbParams == null)
            return;

        LimitedEditionBuyType type = (LimitedEditionBuyType)htbParams["Type"];
        if (type == LimitedEditionBuyType.None)
            return;

        switch (type)
        {
            case LimitedEditionBuyType.Item:
                {
                    // Page, total count and item list come from the reply. The grid is
                    // re-initialised before the items are handed to the list for that page.
                    int nPage = (int)htbParams["Page"];
                    int nSum = (int)htbParams["Sum"];
                    List<LimitedEditionItem> lstItems = htbParams["LimitedEdition"] as List<LimitedEditionItem>;
                    m_LimitedEditionList.ReinitList(nPage);
                    m_LimitedEditionList.InitLimitedEditions(nPage,nSum, lstItems);
                    break;
                }
            case LimitedEditionBuyType.SearchItem:
                {
                    break;
                }
            case LimitedEditionBuyType.SyncBuyInfo:
                {
                    // Error 1 falls through to the success path below. Any other code is handled
                    // by the inner switch and then leaves the SyncBuyInfo case.
                    int nErrorCode = (int)htbParams["Error"];
                    if (nErrorCode != 1)
                    {
                        switch (nErrorCode)
                        {
                            // Code 2 reloads page 0 and resets the current limited-edition day to
                            // 1.
                            case 2:
								LoadingSystem.allowWaiting = false;
								m_LimitedEditionList.Loading = true;
                                //请求限购商品数据
                                nRequestType = 0;
                                Hashtable htbParam = new Hashtable();
                                htbParam.Add("Type", LimitedEditionBuyType.Item);
                                htbParam.Add("Page", 0);
                                htbParam.Add("QueryBegin", "");
                                htbParam.Add("QueryEnd", "");
                                RequestLimitedEdition(htbParam);
                                LoadingSystem.allowWaiting = false;
                                MallSpecialData.m_CurLimitedEditionDay = 1;
                                break;
                            case 3:
                                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LimitedEdition_OutOfData"), null);
                                break;
                            // Code 4 also turns the limited-edition flag off, so
                            // ModifingStateRequest sends nothing until that flag is set again.
                            case 4:
                                MallSpecialData.m_LimitedEditionIf = false;
                                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LimitedEdition_OutOfActive"), null);
                                break;
                            case 5:
                                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LimitedEdition_OutOfBuy"), null);
                                break;
							// Codes 6 and 7 show the same not-enough-money tip.
							case 6:
								TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LimitedEdition_NotMoney"), null);
								break;
							case 7:
								TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LimitedEdition_NotMoney"), null);
								break;
                            // Unrecognised codes are logged as warnings and the list is reloaded
                            // from page 0.
                            default:
                                LogFile.WarnLog("LimitedEdition SyncBuyInfo ErrorCode : {0}", nErrorCode);

                                //请求限购商品数据
                                nRequestType = 0;
                                Hashtable htbParam1 = new Hashtable();
                                htbParam1.Add("Type", LimitedEditionBuyType.Item);
                                htbParam1.Add("Page", 0);
                                htbParam1.Add("QueryBegin", "");
                                htbParam1.Add("QueryEnd", "");
                                RequestLimitedEdition(htbParam1);
                                LoadingSystem.allowWaiting = false;
                                break;
                        }
                        break;
                    }

                    // Success path: the reply's Count is unboxed as uint while the other numeric
                    // fields are unboxed as int, so the reply must box those exact types or the
                    // cast throws.
                    int nIndex = (int)htbParams["Index"];
                    int nMatune = (int)htbParams["Matune"];
                    uint nGbCount = (uint)htbParams["Count"];
                    int nRemainder = (int)htbParams["Remainder"];
                    ResetCache();

                    //更新购买界面
                    if (m_LimitedEditionList.IsOpenCellByIndex(nIndex))
                    {
                        // The open cell is updated only when the bought index belongs to the page
                        // that is currently open.
                        MallSpecialUI_LimitedEditionUnit glUnit = m_LimitedEditionList.GetCurLimitedEditionUnit();
                        if (glUnit != null)
                        {
                            // When the stock is gone or the state is 1, the confirm dialog is
                            // closed with no item.
                            if (nRemainder == 0 || MallSpecialData.m_LimitedEditionState == 1)
                                LimitedEditionConfirm.ConfirmBuyFinished(null,glUnit.LimitedEditionItemCount);
                            else if (nRemainder > 0 && MallSpecialData.m_LimitedEditionState == 2)
                            {
                                List<LimitedEditionItem> lstItems = htbParams["LimitedEdition"] as List<LimitedEditionItem>;

                                if(m_LimitedEditionList.IsOpenCellByIndex(nIndex))
                                    glUnit.InitLimitedEditions(glUnit.LimitedEditionPage,nRemainder, lstItems);
                                
                                // The item is chosen by position within the page. For example,
                                // with 4 items per page, index 6 selects lstItems[2].
                                LimitedEditionConfirm.ConfirmBuyFinished(lstItems[nIndex % glUnit.LimitedEditionItemCount],glUnit.LimitedEditionItemCount);
                            }
                        }
                    }

                    // CheckProperId chooses between the message with the item name and count and
                    // the generic message. Both branches reset and re-enable the position and
                    // scale tweens so the animation replays from the start.
                    string strItemName = (string)htbParams["Name"];

                    //查看装备
					if (GlobalFunc.CheckProperId(nMatune))
                    {
						m_BuyConfirm.SetActive(false);
						m_BuyResult.SetActive(true);
						m_ResultContent.text = SystemTips.GetTipsContent("LimitedEdition_BuyResult1", new string[] { strItemName, nGbCount.ToString() });
						((TweenPosition)m_ResultContent.GetComponent(typeof(TweenPosition))).Reset();
						((TweenScale)m_ResultContent.GetComponent(typeof(TweenScale))).Reset();
						((TweenPosition)m_ResultContent.GetComponent(typeof(TweenPosition))).enabled = true;
						((TweenScale)m_ResultContent.GetComponent(typeof(TweenScale))).enabled = true;
                    }
                    else
                    {
						m_BuyConfirm.SetActive(false);
						m_BuyResult.SetActive(true);
						m_ResultContent.text = SystemTips.GetTipsContent("LimitedEdition_BuyResult2");
						((TweenPosition)m_ResultContent.GetComponent(typeof(TweenPosition))).Reset();
						((TweenScale)m_ResultContent.GetComponent(typeof(TweenScale))).Reset();
						((TweenPosition)m_ResultContent.GetComponent(typeof(TweenPosition))).enabled = true;
						((TweenScale)m_ResultContent.GetComponent(typeof(TweenScale))).enabled = true;
                    }

                    // Currency labels are refreshed only after a successful purchase; error
                    // replies leave them unchanged.
                    OnRefreshCurrency();
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// A failed buy only clears the loading state; no message is shown.
    /// </summary>
    private void LimitedEditionBuyFailure()
    {
        m_LimitedEditionList.Loading = false;
    }
    /// <summary>
    /// Shows the result text, then moves the child named "LimitedResult" (inactive children
    /// included) linearly to x = 5, keeping its y and setting z to 0, over 10 seconds. The result
    /// object is hidden when the move completes.
    /// </summary>
    public void showBuyResultData(String content)
    {
        m_BuyResult.SetActive(true);
        m_ResultContent.text = content;

        GameObject obj = Array.Find(GetComponentsInChildren<Transform>(true), t => t.name == "LimitedResult").gameObject;
        Vector3 v = obj.transform.localPosition;
        DOTween.To(() => v, (Vector3 x) => v = x, new Vector3(5, v.y, 0), 10).SetEase(Ease.Linear).OnComplete(() =>
        {
            Debug.Log("originalPos = " + v + ";obj.transform.localPosition = " + obj.transform.localPosition);
            m_BuyResult.SetActive(false);
            }).OnUpdate(() =>
            {
                // The tween animates the local copy v, so each update writes it back onto the
                // transform.
                obj.transform.localPosition = v;
            });
    }
    #endregion

    #region override
    /// <summary>
    /// Listeners are active only while the panel is enabled, so results or refresh messages sent
    /// while it is disabled are not handled here.
    /// </summary>
    protected override void OnEnable()
    {
		base.OnEnable();

        Messenger.AddListener("PlayerBase_Refresh", new Callback(OnRefreshCurrency));
        Messenger<Hashtable>.AddListener("LimitedEditionBuyResult", new Callback<Hashtable>(ShowLimitedEditionBuyResult));
        Messenger.AddListener("LimitedEditionBuyFailure", new Callback(LimitedEditionBuyFailure));
    }

    protected override void OnDisable()
    {
		base.OnDisable();

        Messenger.RemoveListener("PlayerBase_Refresh", new Callback(OnRefreshCurrency));
        Messenger<Hashtable>.RemoveListener("LimitedEditionBuyResult", new Callback<Hashtable>(ShowLimitedEditionBuyResult));
        Messenger.RemoveListener("LimitedEditionBuyFailure", new Callback(LimitedEditionBuyFailure));
    }
    #endregion
}
