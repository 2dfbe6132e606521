/*
 * Shows one page of ranking type entries inside an overlapped grid cell. When the cell is created,
 * it takes its page size, page-turn control and detail control from the RankingTypeGrid on the
 * parent grid, and builds a fixed pool of entry objects once. InitItems fills and activates as
 * many pooled entries as the page has data for, records the page as the cell index and syncs the
 * parent grid. Showing or hiding the cell hides every entry until data arrives, and selecting the
 * cell asks the ranking control to turn to that page.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Ranking;

[RequireComponent(typeof(UISimpleGrid))]
public class RankingTypeItemUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;

    [SerializeField]
    private GameObject m_TypePrefab = null;

    [SerializeField]
    private Vector3 m_GridOffset = new Vector3(0, -75);

    /// <summary>
    /// Read from the parent grid in OnCellCreate. It supplies PageSize and both controls, so every
    /// later method relies on OnCellCreate having run first.
    /// </summary>
    private RankingTypeGrid m_TypeGrid = null;

    /// <summary>
    /// Pool of PageSize entries built by CreateItems and reused for every page. It stays null until
    /// the items are created.
    /// </summary>
    private RankingTypeItem[] m_RankingTypeItemArr = null;

    //------------------------------------------------------------
    public override void OnCellCreate(UIOverlappedGrid parent, System.Int32 nCellIndex)
    {
        // The cell index tracks the page this cell holds. It starts at 0 and is then set by
        // OnCellShow or InitItems.
        this.mCellIndex = 0;
        this.mParentGrid = parent;
        m_TypeGrid = parent.GetComponent<RankingTypeGrid>();

        CreateItems();
    }

    public override void OnCellSelect(System.Int32 nCellIndex)
    {
        // A select for an index other than the page this cell holds is only logged and is not
        // passed to the ranking control.
        if (this.mCellIndex == nCellIndex)
        {
            if (m_TypeGrid.RankingControl != null)
            {
                m_TypeGrid.RankingControl.TurnPage(nCellIndex);
            }
            else
            {
                Debug.LogError("m_TypeGrid.RankingControl is null in RankingTypeItemList.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(System.Int32 nCellIndex)
    {

    }

    public override void OnCellShow(Int32 nCellIndex)
    {
        this.mCellIndex = nCellIndex;
        HideAllItems();
    }

    public override void OnCellHide()
    {
        this.mCellIndex = 0;
        HideAllItems();
    }

    //------------------------------------------------------------
    public void CreateItems()
    {
        if (m_TypePrefab != null)
        {
            // This guard means the pool is built only on the first call; later calls leave the
            // existing entries in place.
            if (m_RankingTypeItemArr == null)
            {
                if (m_SimpleGrid != null)
                {
                    m_RankingTypeItemArr = new RankingTypeItem[m_TypeGrid.PageSize];

                    GameObject obj = null;
                    RankingTypeItem item = null;

                    for (byte index = 0; index < m_TypeGrid.PageSize; index++)
                    {
                        obj = Instantiate(m_TypePrefab, m_TypePrefab.transform.position, m_TypePrefab.transform.rotation) as GameObject;

                        GlobalFunc.SetFont(obj);
                        item = obj.GetComponent<RankingTypeItem>();

                        if (item != null)
                        {
                            if (m_SimpleGrid != null)
                            {
                                m_SimpleGrid.AddItemToGrid(obj, m_GridOffset);
                            }
                            else
                            {
                                Debug.LogWarning("Lost the reference of UISimpleGrid.");
                            }

                            m_RankingTypeItemArr[index] = item;
                        }
                        else
                        {
                            // An instance without a RankingTypeItem component is destroyed, and
                            // its slot in the array is left null.
                            Debug.LogError("Can't find RankingTypeItem component in the instantiate of m_ItemPrefab.");
                            if (obj != null)
                            {
                                Destroy(obj);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Lost the reference of UISimpleGrid.");
                }
            }
        }
        else
        {
            Debug.LogWarning("ItemPrefab is null, you may lose the reference in RankingTypeItemList.");
        }
    }

    public void InitItems(List<CRankingTypeInfo> items, UInt16 totalPage, UInt16 curPage)
    {
        mCellIndex = curPage;
        if (items != null)
        {
            if (m_RankingTypeItemArr != null)
            {
                HideAllItems();
                // The shown count is capped at PageSize. For example, with PageSize 8, 12 entries
                // show 8; with 5 entries, the last 3 pooled entries stay hidden by the
                // HideAllItems call above.
                int count = items.Count < m_TypeGrid.PageSize ? items.Count : m_TypeGrid.PageSize;

                for (int index = 0; index < count; index++)
                {
                    m_RankingTypeItemArr[index].InitItem(items[index], m_TypeGrid.DetailControl);
                    m_RankingTypeItemArr[index].gameObject.SetActive(true);
                }
            }
            else
            {
                Debug.LogError("m_RankingTpeItemArr is null, you may not create items.");
            }
        }
        else
        {
            Debug.LogError("Function InitItems's parameter is null.");
        }

        // This runs even when items is null or the pool is missing, so the parent grid is still
        // synced to curPage and totalPage.
        if (this.mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, totalPage);
        }
    }

    //------------------------------------------------------------
    private void HideAllItems()
    {
        if (m_RankingTypeItemArr != null)
        {
            for (int index = 0; index < m_RankingTypeItemArr.Length; index++)
            {
                m_RankingTypeItemArr[index].gameObject.SetActive(false);
            }
        }
    }
}
