/*
 * Acts as one page cell of the overlapped grid. It keeps a pool of package items but fills only
 * the first one for each page. The cell index is set when the cell is shown and reset to 0 when it
 * is created or hidden. Select and refresh forward to the list's ChangeCurUnit only when the
 * grid's index matches. CreateMedalRewardItems fills the first item with the page data, hides the
 * rest, and syncs the grid with the page count.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Activity;

public class ActivityUI_MedalBuyPackageUnit : UIOverlappedCell
{
    #region UI Component

    /// <summary>
    /// 勋章预制
    /// </summary>
    [SerializeField]
    ActivityUI_MedalBuyPackageItem m_preItem;

    /// <summary>
    /// 节点列表
    /// </summary>
    [SerializeField]
    UISimpleGrid m_selfGrid;

    #endregion

    #region Cell Members
    /// <summary>
    /// This mirrors mCellIndex, so it reads 0 while the cell is hidden.
    /// </summary>
    public int LibraryPage
    {
        get
        {
            return mCellIndex;
        }
    }
    #endregion

    private ActivityUI_MedalBuyPackage m_Control;
    private ActivityUI_MedalBuyPackageList m_ItemList;

    private int m_nUsePos = 0;

    List<ActivityUI_MedalBuyPackageItem> m_ListItem = new List<ActivityUI_MedalBuyPackageItem>();

    #region Cell logic
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 regardless of nCellIndex; OnCellShow sets the real value.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<ActivityUI_MedalBuyPackage>(gameObject);
        m_ItemList = NGUITools.FindInParents<ActivityUI_MedalBuyPackageList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A mismatched index only logs, and the list is not told.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("ActivityUI_MedalBuyPackageUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
        }
    }
    public override void OnCellRefresh(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("ActivityUI_MedalBuyPackageUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }
    /// <summary>
    /// Resets the index and frees and hides every pooled item. OnDisable also calls this.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllItems();
    }
    void OnDestory()
    {
        m_selfGrid.DestoryItems();
        m_ListItem.Clear();
    }

    void OnDisable()
    {
        OnCellHide();
    }
    #endregion

    public void CreateMedalRewardItems(int nPage,BuyItemGotMedalRewardData mrd)
    {
        // Resets the pool counter so that the first pooled item is reused.
        m_nUsePos = 0;

        ActivityUI_MedalBuyPackageItem newItem = GetEmptyItemNode();

        if (newItem != null)
        {
            newItem.InitMedalBuyPackageItem(mrd,nPage);
        }

        // Keeps only the first item and hides the rest.
        FreeEmptyItemNode(1);
        // Tells the grid which page this cell now shows, out of MaxPage pages.
        mParentGrid.SyncCell(nPage, m_Control.MaxPage);
    }

    /// <summary>
    /// 获取可用节点
    /// </summary>
    /// <returns></returns>
    ActivityUI_MedalBuyPackageItem GetEmptyItemNode()
    {
        ActivityUI_MedalBuyPackageItem returnObj = null;
        // A new item is instantiated only when the pool is used up; otherwise the item at
        // m_nUsePos is reused.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject go = (GameObject)Instantiate(m_preItem.gameObject);
            if (go != null)
            {
                go.transform.localScale = Vector3.one;
                returnObj = go.GetComponent<ActivityUI_MedalBuyPackageItem>();

                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(go);
            }
            else
            {
                Debug.LogError("ActivityUI_MedalBuyPackageUnit GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }
        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("ActivityUI_MedalBuyPackageUnit GetEmptyItemNode, returnObj can not be null.");
        }
        // The counter advances even on failure, so pool positions stay aligned.
        m_nUsePos++;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        // Every call resets the counter to 0 and then hides the items from nPos onward.
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike FreeEmptyItemNode, this leaves m_nUsePos unchanged.
    /// </summary>
    public void HideAllItems()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
