/*
 * Represents one page cell of the overlapped SNS grid and keeps a pool of row items cloned from a
 * prefab. Its cell index also serves as the page number. The select and refresh callbacks hand the
 * unit to the parent list, which later calls CreateSnsItems with the page's IDs. Rows are reused
 * by position through m_nUsePos, new ones are cloned only when the pool runs out, and extra rows
 * are hidden rather than destroyed.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.MsgBox;
using UnityEngine;

public class MsgBoxUI_SnsUnit : UIOverlappedCell
{
    [SerializeField]
    private MsgBoxUI_SnsItem m_preItem;
    [SerializeField]
    private UISimpleGrid m_selfGrid;

    private MsgBoxUI_SnsList m_ItemList;
    private List<MsgBoxUI_SnsItem> m_ListItem = new List<MsgBoxUI_SnsItem>();
    private Dictionary<uint, MsgBoxUI_SnsItem> m_DicID2Item = new Dictionary<uint, MsgBoxUI_SnsItem>();
    /// <summary>
    /// Index of the next pooled row to hand out during a fill; reset to 0 before and after each
    /// fill.
    /// </summary>
    private int m_nUsePos = 0;

    public int CurPage
    {
        get
        {
            return mCellIndex;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 and receives its real value when the grid shows the cell.
        mCellIndex = 0;

        m_ItemList = NGUITools.FindInParents<MsgBoxUI_SnsList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Passes the unit on only when the grid's index matches the one this cell last received in
        // OnCellShow.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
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
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        // 调整格子索引
        mCellIndex = 0;
        // 隐藏所有物品
        HideAllItem();
    }
    void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }
    void OnDisable()
    {
        // Disabling the object also resets the index and hides every row.
        OnCellHide();
    }

    public void CreateSnsItems(List<uint> snsIDList, int nPage, int nMaxPage)
    {
        m_nUsePos = 0;

        m_DicID2Item.Clear();
        for (int i = 0; i < snsIDList.Count; ++i)
        {
            var snsInfo = MsgBoxData.GetSnsInfo(snsIDList[i]);
            // Entries with no cached info are logged and skipped without taking a pooled row.
            if (snsInfo != null)
            {
                MsgBoxUI_SnsItem item = GetEmptyItemNode();
                if (item != null)
                {
                    var snsNew = MsgBoxData.isNewSns(snsIDList[i]);
                    item.InitSnsItem(snsInfo, snsNew);
                }
            }
            else
            {
                Debug.LogError("MsgBoxUI_SnsUnit CreateSnsItems, MsgSnsInfo can not be null. ID = " + snsIDList[i]);
            }
        }

        // Hides pooled rows from the ID count onward, e.g. 8 pooled rows and 5 IDs hide rows 5 to
        // 7, then passes the page and page count to the parent grid's SyncCell.
        FreeEmptyItemNode(snsIDList.Count);

        mParentGrid.SyncCell(nPage, nMaxPage);
    }

    //创建可交互物品
    private MsgBoxUI_SnsItem GetEmptyItemNode()
    {
        MsgBoxUI_SnsItem returnObj = null;
        // When every pooled row is in use, e.g. m_nUsePos 3 with 3 rows, a prefab clone is added
        // to the pool and the grid; otherwise the row at m_nUsePos is reused.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject newObj = (GameObject)Instantiate(m_preItem.gameObject);
            if (newObj != null)
            {
                newObj.transform.localScale = Vector3.one;
                returnObj = newObj.GetComponent<MsgBoxUI_SnsItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(newObj);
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
            Debug.LogError("MsgBoxUI_SnsUnit GetEmptyItemNode, returnObj can not be null.");
        }


        // Advances even when no row was obtained.
        ++m_nUsePos;

        return returnObj;
    }

    /// <summary>
    /// 释放空节点
    /// </summary>
    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;

        // A position at or past the pool size leaves nothing to hide.
        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItem()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
