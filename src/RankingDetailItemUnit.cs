/*
 * Acts as one overlapped-grid cell that shows a page of ranking rows. On creation it takes
 * RankingDetailGrid from its parent grid and instantiates PageSize copies of the row prefab into
 * the UISimpleGrid chosen by TypeId. UpdateItems hides and clears every row, binds the given
 * infos, then syncs the parent grid and the page label. Its overload then clicks the row at
 * showIndex to load that entry's models. mCellIndex holds the current zero-based page, and
 * selecting the cell asks the detail control for that page.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingDetailItemUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid[] m_SimpleGrid;

    private RankingDetailItem[] m_DetailItemArr;

    private ushort m_nDetailPageCount = 0;

    private RankingDetailGrid m_DetailGrid;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        // The page index starts at 0 and the nCellIndex argument is not used; OnCellShow and
        // UpdateItems set the real page.
        this.mCellIndex = 0;
        m_nDetailPageCount = 0;
        this.mParentGrid = parent;
        m_DetailGrid = parent.GetComponent<RankingDetailGrid>();
        if (m_DetailGrid != null)
        {
            // The grid's prefab, offset and type id must be set before cells are created, because
            // rows are built only here.
            CreateItems(m_DetailGrid.DetailItemPrefab, m_DetailGrid.ItemOffset, m_DetailGrid.TypeId);
        }
        else
        {
            Debug.LogError("RankingDetailItemList's parent don't have component RankingDetailGrid");
        }
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // The request is made only when the selected index matches the page this cell holds; the
        // index is sent as the page number.
        if (mCellIndex == nCellIndex)
        {
            if (m_DetailGrid.DetailControl != null)
            {
                m_DetailGrid.DetailControl.RequestRankingDetailDatas((ushort)nCellIndex);
            }
            else
            {
                Debug.LogError("UIRankingDetailControl.DetailControl is null.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
    }

    public override void OnCellShow(int nCellIndex)
    {
        // Rows stay hidden until UpdateItems supplies data for this page.
        this.mCellIndex = nCellIndex;
        HideAll();
    }

    public override void OnCellHide()
    {
        this.mCellIndex = 0;
        m_nDetailPageCount = 0;
        HideAll();
    }

    public void UpdateItems(List<CRankingDataInfo> infos, ushort totalPage, ushort curPage)
    {
        HideAll();
        m_nDetailPageCount = totalPage;
        // The page from the server becomes this cell's index and is used for SyncCell and the page
        // label, which adds one.
        mCellIndex = curPage;
        if (infos != null)
        {
            if (m_DetailItemArr != null)
            {
                // Infos beyond the row count are ignored, and rows beyond the info count stay
                // hidden.
                int minCount = infos.Count < m_DetailItemArr.Length ? infos.Count : m_DetailItemArr.Length;

                RankingDetailItem tempItem = null;
                for (int i = 0; i < minCount; ++i)
                {
                    tempItem = m_DetailItemArr[i];
                    tempItem.gameObject.SetActive(true);
                    tempItem.InitDatas(infos[i], m_DetailGrid.DetailControl);
                }
            }
        }
        else
        {
            Debug.LogError("Function InitItems's parameter is null.");
        }
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, totalPage);
        }
        if (m_DetailGrid != null)
        {
            m_DetailGrid.UpdatePageLabel(mCellIndex, m_nDetailPageCount);
        }
    }

    public void UpdateItems(List<CRankingDataInfo> infos, ushort totalPage, ushort curPage, int showIndex)
    {
        UpdateItems(infos, totalPage, curPage);
        if (infos != null && infos.Count > 0 && m_DetailItemArr != null)
        {
            // The row at showIndex must exist and hold bound data. Example: showIndex 0 with 3
            // infos clicks the first row, while showIndex 3 with 2 infos finds a cleared row and
            // only logs an error.
            bool validIndex = showIndex >= 0 && showIndex < m_DetailItemArr.Length;
            RankingDetailItem item = validIndex ? m_DetailItemArr[showIndex] : null;
            if (validIndex && item != null && item.CurDataInfo != null)
            {
                item.OnClickRankingDetail();
            }
            else
            {
                Debug.LogError("Init player model falied. m_DetailItemArr.Length=" + m_DetailItemArr.Length + ", showIndex=" + showIndex);
            }
        }
    }

    private void HideAll()
    {
        if (m_DetailItemArr != null)
        {
            RankingDetailItem tempItem = null;
            // The byte counter is enough because the row count comes from the byte PageSize.
            for (byte i = 0; i < m_DetailItemArr.Length; ++i)
            {
                tempItem = m_DetailItemArr[i];
                if (tempItem != null)
                {
                    tempItem.gameObject.SetActive(false);
                    // ClearItemDatas sets CurDataInfo to null, which is how the overload
                    // recognises an unused row.
                    tempItem.ClearItemDatas();
                }
                else
                {
                    Debug.LogError("item " + i + " in m_DetailItemArr is null.");
                }
            }
        }
    }

    private void CreateItems(GameObject itemPrefab, float offset, byte typeId)
    {
        if (itemPrefab != null)
        {
            // Rows are built once per cell. A new prefab takes effect only when InitGrid destroys
            // and recreates the cells.
            if (m_DetailItemArr == null)
            {
                if (m_DetailGrid != null)
                {
                    m_DetailItemArr = new RankingDetailItem[m_DetailGrid.PageSize];

                    GameObject tempItem = null;
                    RankingDetailItem tempDetail = null;
                    for (byte i = 0; i < m_DetailItemArr.Length; ++i)
                    {
                        // Each copy starts at the prefab's own position and rotation before the
                        // grid places it with an offset of ItemOffset along up.
                        tempItem = GameObject.Instantiate(itemPrefab, itemPrefab.transform.position, itemPrefab.transform.rotation) as GameObject;
                        tempDetail = tempItem.GetComponent<RankingDetailItem>();
                        // If the component is missing or typeId is out of range, the copy is
                        // destroyed and its slot stays null, which HideAll later logs as an error.
                        if (tempDetail != null && typeId < m_SimpleGrid.Length)
                        {
                            if (m_SimpleGrid[typeId] != null)
                            {
                                m_SimpleGrid[typeId].AddItemToGrid(tempItem, offset * Vector3.up);
                            }
                            else
                            {
                                Debug.LogWarning("Lost the reference of UISimpleGrid.");
                            }
                            // The row is kept even when the simple grid reference is missing, in
                            // which case it is never added to a grid.
                            m_DetailItemArr[i] = tempDetail;
                            tempDetail.gameObject.SetActive(false);
                        }
                        else
                        {
                            Debug.LogWarning("Can't find RankingDetailItem component in the instance of prefab.");
                            if (tempItem != null)
                            {
                                Destroy(tempItem);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("m_DetailGrid is null in RankingDetailItemList.");
                }
            }
        }
        else
        {
            Debug.LogWarning("itemPrefab is null, you may lose the reference in RankingDetailItemList.");
        }
    }
}
