/*
 * Holds the mall's goods list and drives the overlapped grid that shows it. A query by category,
 * type, name or attribute returns nothing until MallGoodsData reports goods loaded; once it does,
 * the result is stored twice, as an unsorted base list and a view list, and the grid is rebuilt.
 * Sorting always starts again from the base list and replaces only the view list. The grid and the
 * mall control read the view list through GoodsList and TotalGoodsCount. Loading, the page label
 * and the pressed state are small helpers the mall control calls.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MallGoodsGrid : MonoBehaviour
{
    // --------------------------------------变量定义--------
    #region 界面组件变量定义
    [SerializeField]
    UIMallControl m_UIMallCtrl;
    [SerializeField]
    UIOverlappedGrid m_OverlappedGrid;
    [SerializeField]
    UISprite m_LoadingAni;
    [SerializeField]
    BoxCollider m_LoadingBlock;
    [SerializeField]
    UILabel m_PageLabel;

    #endregion

    // 当前显示的列表（有可能是排序过的）
    List<MallGood> m_viewGoodsList = new List<MallGood>();
    /// <summary>
    /// The last query result in its unsorted order; every re-sort copies from it, so switching sort
    /// modes never sorts an already sorted list.
    /// </summary>
    List<MallGood> m_baseGoodsList = new List<MallGood>();

    /// <summary>
    /// Only the first grid refresh calls InitList; every later refresh calls ReInitList instead.
    /// </summary>
    private bool mHasInited = false;

    // ----------------------------函数定义------------
    #region 界面生命周期

    private void Awake()
    {
        // Both loading objects start hidden and are shown only through Loading.
        m_LoadingAni.gameObject.SetActive(false);
        m_LoadingBlock.gameObject.SetActive(false);
    }
    #endregion
    #region 外部接口
    /// <summary>
    /// Write-only switch that shows or hides the loading animation and the block together; a
    /// missing object only logs a warning, and the other one is still set.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (null != m_LoadingAni)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }
            if (null != m_LoadingBlock)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading Block");
            }
        }
    }

    public UIMallControl MallControl
    {
        get { return m_UIMallCtrl; }
    }

    public int TotalGoodsCount
    {
        get { return m_viewGoodsList.Count; }
    }

    public List<MallGood> GoodsList
    {
        get { return m_viewGoodsList; }
    }

    // 按照左侧的罗列的类型，刷新服装展示框中的服装列表
    public void RefreshGoodsByCategory(GoodsCategory category, GoodsCoinCategory coinType)
    {
        RefreshGoods_ByTypeArray(category.GoodsTypes, coinType);
    }

    // 按照左侧罗列的类型，刷新服装展示框中的服装列表
    public void RefreshGoodsByType(GoodsType type, GoodsCoinCategory coinType)
    {
        // Wraps the single type in a one-element array so the same query path as a category is
        // used.
        RefreshGoods_ByTypeArray(new GoodsType[] { type }, coinType);
    }

    // 按照一个类型序列获得所有的服装
    public void RefreshGoods_ByTypeArray(GoodsType[] types, GoodsCoinCategory coinType)
    {
        if (!MallGoodsData.IsGoodsLoaded)
        {
            return;
        }

        // Base and view lists are both set from this result, so a later sort is applied to this
        // query and not to an earlier one.
        List<MallGood> goodsList = MallGoodsData.GetGoodsListByTypeArray(types, coinType);
        SetBaseGoodsList(goodsList);
        SetViewGoodsList(goodsList);
        Refresh_ByGoodsList(goodsList);
    }

    // 按照关键字搜索服装
    public void RefreshGoods_ByGoodsName(string strName)
    {
        if (!MallGoodsData.IsGoodsLoaded)
        {
            return;
        }

        List<MallGood> goodsList = MallGoodsData.GetGoodsListByGoodsName(strName);
        SetBaseGoodsList(goodsList);
        SetViewGoodsList(goodsList);
        Refresh_ByGoodsList(goodsList);
        // The grid is rebuilt before the tip, so an empty search still clears the cells that were
        // shown before.
        if (goodsList.Count == 0)
        {
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_SearchGoods_Null"), null);
        }
    }

    // 按照服装筛选按钮筛选服装
    public void RefreshGoods_ByAttribute(GoodsType type, byte nAttr)
    {
        if (!MallGoodsData.IsGoodsLoaded)
        {
            return;
        }

        List<MallGood> goodsList = MallGoodsData.GetGoodsListByAttribute(type, nAttr);
        SetBaseGoodsList(goodsList);
        SetViewGoodsList(goodsList);
        Refresh_ByGoodsList(goodsList);
        if (goodsList.Count == 0)
        {
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_SearchGoods_Null"), null);
        }
    }

    // 刷新服装格子的界面列表
    public void Refresh_ByGoodsList(List<MallGood> goodsList)
    {
        // Both branches clear the mall control's data before the grid is set up again; the first
        // call builds the grid with 2 pages.
        if (!mHasInited)
        {
            mHasInited = true;
            InitList(2);
        }
        else
        {
            ReInitList();
        }
    }

    // 增加服装列表
    private void SetBaseGoodsList(List<MallGood> goodsList)
    {
        m_baseGoodsList.Clear();
        m_baseGoodsList.AddRange(goodsList);
    }

    private void SetViewGoodsList(List<MallGood> goodsList)
    {
        m_viewGoodsList.Clear();
        m_viewGoodsList.AddRange(goodsList);
    }

    // 排序列表
    public void RefreshGoods_BySortState()
    {
        // Sorts a copy, so m_baseGoodsList keeps the query order.
        List<MallGood> sortedGoodsList = new List<MallGood>(m_baseGoodsList);

        switch (SortStateFitler.SortState)
        {
            case SortType.SortType_Price_Down:
                sortedGoodsList.Sort(CompareGoodsPriceDown);
                break;
            case SortType.SortType_Price_UP:
                sortedGoodsList.Sort(CompareGoodsPriceUP);
                break;

            // 列表中时尚值指数是从大到小排序的
            case SortType.SortType_Fashion_Down:
                // Fashion value is the first key and item type breaks ties; this case and the next
                // differ only in the first flag.
                sortedGoodsList.Sort(new SortComparer<MallGood>(
                        new GetComparable<MallGood>[] { new GetComparable<MallGood>(GetFashion), new GetComparable<MallGood>(GetID) },
                        new bool[] { true, false }
                    ));
                break;
            case SortType.SortType_Fashion_UP:
                sortedGoodsList.Sort(new SortComparer<MallGood>(
                        new GetComparable<MallGood>[] { new GetComparable<MallGood>(GetFashion), new GetComparable<MallGood>(GetID) },
                        new bool[] { false, false }
                    ));
                break;

            // No sort is applied, so the view goes back to the query order.
            case SortType.SortType_Begin:
                break;
            default:
                // An unknown state still falls through, and the unsorted copy is shown.
                Debug.LogError("MallGoodsGrid RefreshGoods_BySortState, Error SortState: " + SortStateFitler.SortState);
                break;
        }

        SetViewGoodsList(sortedGoodsList);
        Refresh_ByGoodsList(sortedGoodsList);
    }

    private static IComparable GetID(MallGood mall)
    {
        // A null good maps to 0, so it sorts as the lowest type.
        return (uint)(mall == null ? 0 : mall.m_nType);
    }

    private static IComparable GetFashion(MallGood mall)
    {
        // The fashion value is looked up by item type; a null good counts as 0.
        return (uint)(mall == null ? 0 : PrideLor.Client.Data.StaticData.ItemDataMgr.GetFashionValueById(mall.m_nType));
    }

    /// <summary>
    /// Price high to low; equal prices put the larger item type first. A pair of precious goods
    /// compares as equal, so their relative order after
    /// List.Sort is not guaranteed.
    /// </summary>
    private static int CompareGoodsPriceDown(MallGood x, MallGood y)
    {
        int iDefaultResult = 0;
        if (x.IsPrecious && y.IsPrecious)
        {
            return iDefaultResult;
        }
        if (x.ShowPrice < y.ShowPrice)
        {
            return 1;
        }
        if (x.ShowPrice > y.ShowPrice)
        {
            return -1;
        }
        if (x.m_nType > y.m_nType)
        {
            return -1;
        }
        if (x.m_nType < y.m_nType)
        {
            return 1;
        }
        return 0;
    }

    private static int CompareGoodsPriceUP(MallGood x, MallGood y)
    {
        // Higher price goes later; at equal price the larger item type still comes first, the same
        // tie-break as in the descending comparer.
        int iDefaultResult = 0;
        if (x.IsPrecious && y.IsPrecious)
        {
            return iDefaultResult;
        }
        if (x.ShowPrice > y.ShowPrice)
        {
            return 1;
        }
        if (x.ShowPrice < y.ShowPrice)
        {
            return -1;
        }
        if (x.m_nType > y.m_nType)
        {
            return -1;
        }
        if (x.m_nType < y.m_nType)
        {
            return 1;
        }
        return 0;
    }
    #endregion

    #region UIGrid相关
    public void InitList(int nPage)
    {
        m_UIMallCtrl.ClearData();
        // The page count is forwarded as given.
        m_OverlappedGrid.InitGrid(nPage);
    }
    public void ReInitList()
    {
        m_UIMallCtrl.ClearData();
        m_OverlappedGrid.ReInitGrid();
    }

    public void RefreshList()
    {
        StartCoroutine(RefreshCellCoroutine());
    }

    // 延迟一帧，等待menu更新完成后再刷新。否则可能出现无法刷新UIGrid的问题
    IEnumerator RefreshCellCoroutine()
    {
        yield return new WaitForEndOfFrame();
        m_OverlappedGrid.RefreshCell();
    }

    /// <summary>
    /// curPage counts from 0: page 0 of 3 shows "1/3", and a total of 0 shows "1/1".
    /// </summary>
    public void UpdatePageLabel(int curPage, int totalPage)
    {
        if (totalPage > 0)
        {
            m_PageLabel.text = (curPage + 1) + "/" + totalPage;
        }
        else
        {
            m_PageLabel.text = "1/1";
        }
    }

    public void ResetGrid()
    {
        // Releases a press that is still held, so the grid doesn't keep a drag or press state when
        // it is reset.
        if (m_OverlappedGrid.Pressed)
        {
            m_OverlappedGrid.Press(false);
        }
    }

    #endregion
}
