/*
 * Shows a cart of wedding outfits that are paid for with one currency item, lets the player pick a
 * maturity option for each outfit, and sends the exchange request. OnShowWnd takes a
 * List<WeddingCartInfo>, such as one from CreateWeddingCartInfos. InitWnd passes the entries to
 * the draggable grid and builds one SelectCartInfo per entry, keyed by the entry's index. The
 * window attaches itself to the grid, so the public UpdateSelect and GetSelectIndex can be reached
 * from there. OnClickExchange totals the picks and asks for confirmation, and DoOk builds and
 * sends GameMsg_C2S_ExchangeWeddingDress. Every step reads the selection dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Data.Couple;

using UnityEngine;

/// <summary>
///婚礼购物车UI
/// </summary>
public class UIWeddingCart : UIWnd
{
	[SerializeField]
	private GlobUI_GoodsItem m_OwnItem;				/// <summary> 持有货币的icon </summary>
	[SerializeField]
	private UILabel m_LblOwnNum;						/// <summary> 持有数量 </summary>
	[SerializeField]
	private GlobUI_GoodsItem m_CostItem;			/// <summary> 花费货币的icon </summary>
	[SerializeField]
	private UILabel m_LblCostNum;						/// <summary> 花费总量 </summary>
    [SerializeField]
    private UIDraggableGrid m_DragPanelGrid;           //购物车的面板
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    /// <summary>
    /// Cart entries from the last window data that held a list. They are kept across refreshes and
    /// reused when OnShowWnd gets no extra data.
    /// </summary>
    private List<WeddingCartInfo> m_datas;//一个网格的信息
    /// <summary>
    /// Title id taken from the first entry and sent as m_nTitleId in the exchange message.
    /// </summary>
    private uint m_nTitleId;         //一个网格的唯一标识

    /// <summary>
    /// Currency item id taken from the first entry. Every entry in the cart is priced in this item.
    /// </summary>
    private uint costItemId;        //这个购物车的唯一货币
    /// <summary>
    /// The current pick for each entry, keyed by WeddingCartInfo.index and rebuilt on each InitWnd.
    /// </summary>
    private Dictionary<int, SelectCartInfo> m_SelectedCartDict = new Dictionary<int, SelectCartInfo>();

    #region 重载函数

    public override UIFlag UIID
    {
        get { return UIFlag.ui_weddingcart; }
    }

    protected override void Awake()
    {
        base.Awake();
        // 初始化
        if (m_DragPanelGrid != null)
        {
            // Attached in this order, so the window is attached data 0 and the panel is attached
            // data 1.
            m_DragPanelGrid.AttachData(this);
            m_DragPanelGrid.AttachData(m_DragPanel);
        }
        else
            Debug.LogError("UIWeddingCart.m_DragPanelGrid can't be null.");
    }

	// 显示
	public override void OnShowWnd(WndData wndData)
	{
		if (wndData != null && wndData.ExData != null)
		{
            // If ExData is not a List<WeddingCartInfo>, the 'as' cast leaves m_datas null and the
            // cart shows empty.
            m_datas = wndData.ExData as List<WeddingCartInfo>;
		}

		InitWnd();

		// 这里要放结尾
		base.OnShowWnd(wndData);
	}

	// 刷新
	public override void OnRefreshWnd()
	{
		InitWnd();

		// 这里要放结尾
		base.OnRefreshWnd();
	}

	// 隐藏
	public override void OnHideWnd()
	{
        // 释放购物车资源
        if (m_DragPanelGrid != null)
        {
            m_DragPanelGrid.ClearData();
        }

		base.OnHideWnd();

	}

	/// <summary>
	///初始化UI
	/// </summary>
	private void InitWnd()
	{
        //初始化数据显示
        m_SelectedCartDict.Clear();
        if (m_DragPanelGrid != null)
        {
            // Clearing first keeps a refresh from adding the same entries twice.
            m_DragPanelGrid.ClearData();
            if (m_datas != null && m_datas.Count > 0)
            {
                for (int i = 0; i < m_datas.Count; i++)
                {
                    m_DragPanelGrid.AddData(m_datas[i]);

                    SelectCartInfo cart = new SelectCartInfo(m_datas[i].m_nExchangItemId);
                    cart.m_nIndex= m_datas[i].index;
                    cart.m_nHasExchanged = m_datas[i].m_HasExchanged;
                    //如果已经兑换了,就不用默认了
                    if (cart.m_nHasExchanged)
                    {
                        // An entry that is already exchanged gets cost 0 and pick -1, which keeps
                        // it out of the total and out of the exchange list.
                        cart.m_nCostNum = 0;
                        cart.m_nSelectMatureIndex = -1;
                    }
                    else
                    {
                        //数量不为0且可以兑换
                        for (int j = 0; j < m_datas[i].m_nCost.Count; j++)
                        {
                            // The default pick is the first option with a non-zero cost. For
                            // example, costs [0, 80, 120] give pick 1 with cost 80. If every cost
                            // is zero, cost and pick both stay 0.
                            if(m_datas[i].m_nCost[j] != 0)
                            {
                                cart.m_nCostNum = m_datas[i].m_nCost[j];
                                cart.m_strMature = m_datas[i].m_listMature[j];
                                cart.m_nSelectMatureIndex = j;
                                break;
                            }
                        }
                    }
                    // A repeated index overwrites the pick stored for the earlier entry.
                    m_SelectedCartDict[m_datas[i].index] = cart;
                }

                // Currency and title come from entry 0. When m_datas is null or empty they keep
                // their previous values.
                costItemId = m_datas[0].m_nCostItemId;
                m_nTitleId = m_datas[0].m_nTitleId;
            }

            m_DragPanelGrid.RefreshGrid();
            m_DragPanel.ResetPosition();
        }
 
 		// This runs even when there is no grid. It shows the currency icon and the owned amount.
 		UpdateUI(costItemId);

		// Entries built by CreateWeddingCartInfos have indices from 0 up, so index -1 updates none
		// of them. The call only recomputes the total from the default picks.
		UpdateSelect(-1, 0, null,-1);
	}

	/// <summary>
	///刷新购物车的操作
	/// </summary>
	/// <param name="index">下标.</param>
	/// <param name="costNum">花费货币.</param>
	/// <param name="matureDes">成熟期.</param>
	public void UpdateSelect( int index , int costNum,string matureDes,int selectIndex)
	{
        // An unknown index changes nothing, but the total is still recomputed below.
        if (m_SelectedCartDict.ContainsKey(index) && m_SelectedCartDict[index] != null)
        {
            m_SelectedCartDict[index].m_nCostNum = costNum;
            m_SelectedCartDict[index].m_strMature = matureDes;
            m_SelectedCartDict[index].m_nSelectMatureIndex = selectIndex;
        }

        //总花费
        int allCost = 0;
        //已记录的各个网格的花费
        foreach (SelectCartInfo c in m_SelectedCartDict.Values)
        {
            //不为全0
            if (c.m_nSelectMatureIndex != -1)
            {
                // Adds up every entry that has a pick. For example, picks costing 80 and 120 plus
                // one exchanged entry give 200.
                allCost += c.m_nCostNum;
            }
        }

        UIUtils.LabelShow(m_LblCostNum, "WeddingDress_ExchangeConsumeCinfig", allCost);
	}

    /// <summary>
    /// Returns the stored pick for a grid index, or null when there is none.
    /// </summary>
    public SelectCartInfo GetSelectIndex(int index)
    {
        if (m_SelectedCartDict.ContainsKey(index) && m_SelectedCartDict[index] != null)
        {
            return m_SelectedCartDict[index];
        }
        return null;
    }

    //更新UI
    private void UpdateUI(uint itemID)
    {
        //拥有的数量
        m_OwnItem.InitGlobItem(itemID);
        // Both icons show the same currency item, because the whole cart is paid in one item.
        m_CostItem.InitGlobItem(itemID);
        //拥有的数量
        UIUtils.LabelShow(m_LblOwnNum, "WeddingDress_ExchangeConsumeCinfig", PrideLor.Client.Logic.CommonLogic.GetAllItemTotalCount(itemID));
    }

    #endregion

	#region 操作

	/// <summary>
	///点击兑换
	/// </summary>
	void OnClickExchange()
	{
        //兑换要用的东西
        StringBuilder strBuilder = new StringBuilder();

        CItemInfo iteminfo = null;
        //需要多少钱
        int nCost = 0;

        //累计选中项目的花费
        foreach (SelectCartInfo cart in m_SelectedCartDict.Values)
        {
            //选择有成熟期
            if (cart.m_nSelectMatureIndex != -1)
            {
                // Only entries with a pick add to the cost and to the list of names.
                nCost += cart.m_nCostNum;
                //、
                if (strBuilder.Length > 0)
                {
                    // The separator goes between names, never before the first one.
                    strBuilder.Append("、");
                }
                //屏风 （1秒升1级）
                iteminfo = ItemDataMgr.GetByID(cart.ExchangeItemID);
                // Builds text shaped like name(maturity)、name(maturity) for the confirmation
                // message.
                strBuilder.Append(iteminfo.m_strName);
                //屏风(10分钟升1级)
                strBuilder.Append("(");
                strBuilder.Append(cart.m_strMature);
                strBuilder.Append(")");
            }
        }

        // A total of zero means no priced option is picked, so the player gets a toast instead of
        // a dialog.
        if (nCost == 0)
        {
			DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("WeddingDress_ExchangeNoSelected"));
            return;
        }
        else
        {
            //花费的货币
            iteminfo = ItemDataMgr.GetByID(costItemId);
            string costitemName = null;
            if (iteminfo != null)
            {
                costitemName = iteminfo.m_strName;    
            }

            // Owned amount of the currency. Comparing this uint with the int cost promotes both to
            // long, so the comparison is exact.
            uint nItemCount = PrideLor.Client.Logic.CommonLogic.GetAllItemTotalCount(costItemId);
            
            string str = null;
            if (nItemCount >= nCost)
            {
                //您将花费y枚星币用于兑换xx(1秒升1级)、xx(1秒升1级)、xx(1秒升1级),确定要兑换？
				str = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("WeddingDress_ExchangeTips", nCost, costitemName, strBuilder.ToString());
            }
            else
            {
				str = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("WeddingDress_ExchangeNotEnoughTips", nCost, costitemName, strBuilder.ToString());

            }
            // The sufficiency flag and the currency name are packed as "True|name" or "False|name"
            // for DoOk to split. The flag reflects the amount owned at the moment of the click.
            TipsBoxMgr.ShowYesNoTipsBox(str, DoOk, (nItemCount >= nCost).ToString() + "|" + costitemName);
                
        }
	}

	/// <summary>
	///兑换礼物到中心服务器
	/// </summary>
	private void DoOk(object data)
	{
        // Part 0 is the flag and part 1 is the currency name, both from OnClickExchange.
        string[] str = data.ToString().Split(new char[] { '|' });
        bool nFlag = bool.Parse(str[0]);
        if (nFlag)
        {
			GameMsg_C2S_ExchangeWeddingDress info = new GameMsg_C2S_ExchangeWeddingDress();
			info.m_nTitleId = m_nTitleId;

			info.m_listClothTime = new List<int>();
            foreach (SelectCartInfo c in m_SelectedCartDict.Values)
            {
                // Adds one value per entry, picked or not. Pick -1 is sent as 0, and option j is
                // sent as j + 1.
                info.m_listClothTime.Add(c.m_nSelectMatureIndex + 1);
            }

            // Sends the message, waits for the result message, then closes this window.
            NetworkMgr.SendMsg(info);
			// 等待回复
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ExchangeWeddingDressResult);
			OnClickClose();
        }
        else
        {
			// With too little currency, no message is sent and the window stays open.
			DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("WeddingDress_ExchangeItemNotEnough",str[1]));
		}
	}

    #endregion

    #region 其他

    /// <summary>
    /// 点击关闭
    /// </summary>
    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    #endregion
}

/// <summary>
/// 选择购物车
/// </summary>
public class SelectCartInfo
{
    //兑换的唯一标识
    private uint m_nExchangeItemID;
    /// <summary>
    /// The exchange item id is fixed here. UIWeddingCart fills in the other fields.
    /// </summary>
    public SelectCartInfo(uint itemID)
    {
        m_nExchangeItemID = itemID;
    }
    public uint ExchangeItemID
    {
        get { return m_nExchangeItemID; }
    }

    //网格下标
    public int m_nIndex;
    public bool m_nHasExchanged;  
    public string m_strMature;           //每个项目的成熟期
    public int m_nCostNum;               //每个项目花费的金额
    /// <summary>
    /// -1 means nothing is picked, as for entries that are already exchanged.
    /// </summary>
    public int m_nSelectMatureIndex;     //每个项目选择的成熟期下标
}

/// <summary>
/// 选择婚礼购物车需要的数据信息
/// </summary>
public class WeddingCartInfo
{
    public int index;

    public uint m_nTitleId;           //礼服头衔表的主键  
    public List<int> m_nCost;        //花费列表数量
    public List<string> m_listMature;  //成熟期列表
    /// <summary>
    /// True when the bag holds an item of this outfit type whose Matune is -1.
    /// </summary>
    public bool m_HasExchanged;
    public uint m_nCostItemId;        //消耗的消耗品的类型
    public uint m_nExchangItemId;    //兑换产出的物品类型

	/// <summary>
	///从成熟期列表提取的首选id
	/// </summary>
    public int GetDefaultCostIndex
	{
		// Returns the first option with a non-zero cost, or 0 when there is none or the list is
		// null. For example, [0, 0, 30, 50] gives 2.
		get
		{
            int nIndex = 0;
            //如果花费列表不为空
			if(m_nCost != null)
			{
                //提取花费列表的第一个不为0的项目作为默认值
                for (int i = 0; i < m_nCost.Count; i++)
                {
                    if (m_nCost[i] != 0)
                    {
                        nIndex = i;
                        break;
                    }
                }
			}
            return nIndex;
		}
	}

    /// <summary>
    /// 从下标开始后面是否全空
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool NextIsAllEmpty(int index)
    {
        // Returns true when every cost from index onward is zero, or when index is past the end.
        // For example, [0, 20, 0] gives true for 2 and false for 1. m_nCost must not be null here.
        for (int i = index; i < m_nCost.Count; i++)
        {
            //后面还有东西,不是全空
            if (m_nCost[i] != 0)
            {
                return false;
            }
        }
        //后面全空 
        return true;
    }

    /// <summary>
    /// 创建婚礼购物车信息
    /// </summary>
    /// <param name="weddingDressInfo"></param>
    /// <param name="isBoy"></param>
    /// <returns></returns>
    public static List<WeddingCartInfo> CreateWeddingCartInfos(CWeddingDressInfo weddingDressInfo, bool isBoy)
    {
        // Builds one entry per outfit for the given gender. Entry i gets outfit i and cost list i,
        // so both lists must be at least as long as the outfit list.
        List<WeddingCartInfo> lCartDataInfos = new List<WeddingCartInfo>();

        List<uint> dresses = weddingDressInfo.Dresses(isBoy);
        List<List<int>> cost = weddingDressInfo.Cost(isBoy);
        WeddingCartInfo cartDataInfo = null;
        CItemBase weddingPackageItem = null;
        for (int i = 0; i < dresses.Count; i++)
        {
            cartDataInfo = new WeddingCartInfo();
            cartDataInfo.index = i;
            cartDataInfo.m_nTitleId = weddingDressInfo.TitleID;
            cartDataInfo.m_nCost = cost[i];
            // All entries share the same maturity list reference.
            cartDataInfo.m_listMature = weddingDressInfo.MatureList;

            // m_HasExchanged stays false unless an item of this type is found and its Matune is
            // -1.
            weddingPackageItem = CommonLogic.GetItemByType(dresses[i]);
            if (weddingPackageItem != null)
            {
                //是否在兑换屋里面有,剩余时间等于-1
                cartDataInfo.m_HasExchanged = weddingPackageItem.Matune == -1;//在包裹里存在的才是已兑换的 不需要兑换
            }
            cartDataInfo.m_nCostItemId = weddingDressInfo.CostItemID;
            cartDataInfo.m_nExchangItemId = dresses[i];

            lCartDataInfos.Add(cartDataInfo);
        }

        return lCartDataInfos;
    }
}
