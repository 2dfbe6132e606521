/*
 * Manages one page cell of the overlapped grid, holding a pool of medal slot items built from a
 * template. When shown, the cell takes its page index, and on select or refresh it registers
 * itself as the current page with MedalUI_MedalEquipList, which then calls CreateMedalEquipItems.
 * That method fills slots from the pool in order, records filled slots by medal ID for hook
 * updates, hides the unused rest and syncs the grid's page count. Hiding or disabling the cell
 * hides all its slots.
 */
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network.Medal;
using UnityEngine;

public class MedalUI_MedalEquipUnit : UIOverlappedCell {

    [SerializeField]
    MedalUI_MedalEquipItem m_preItem = null;

    [SerializeField]
    UISimpleGrid m_selfGrid = null;

    /// <summary>
    /// Number of pooled items handed out in the current fill; it is reset to 0 at the start of a
    /// fill and by FreeEmptyItemNode.
    /// </summary>
    int m_nUsePos = 0;
    List<MedalUI_MedalEquipItem> m_ListItem = new List<MedalUI_MedalEquipItem>();

    MedalUI_MedalEquip m_Control = null;

    MedalUI_MedalEquipList m_ItemList = null;

    /// <summary>
    /// Filled slots by medal ID, rebuilt on each fill; empty slots are not in it.
    /// </summary>
    Dictionary<int, MedalUI_MedalEquipItem> m_dicMedalItems = new Dictionary<int, MedalUI_MedalEquipItem>();

    public int LibraryPage {
        get {
            return mCellIndex;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex) {
        mParentGrid = parent;
        // Starts at 0 whatever index is passed; OnCellShow sets the real index.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<MedalUI_MedalEquip>(this.gameObject);
        m_ItemList = NGUITools.FindInParents<MedalUI_MedalEquipList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex) {
        // A mismatch between the stored and passed index is only logged, and the cell is not made
        // current.
        if (mCellIndex == nCellIndex) {
            m_ItemList.ChangeCurUnit(this);
        } else {
            Debug.LogError("Medal_LibraryUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellRefresh(int nCellIndex) {
        if (mCellIndex == nCellIndex) {
            m_ItemList.ChangeCurUnit(this);
        } else {
            Debug.LogError("MedalUI_MedalEquipUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellShow(int nCellIndex) {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide() {
        mCellIndex = 0;
        HideAllItems();
    }

    void OnDestory() {
        m_selfGrid.DestoryItems();
        m_ListItem.Clear();
    }

    /// <summary>
    /// Disabling the cell hides its slots the same way a grid hide does.
    /// </summary>
    void OnDisable() {
        OnCellHide();
    }

    public void EnableHookModel(bool isEnable) {
        for (int i = 0; i < m_ListItem.Count; ++i) {
            m_ListItem[i].EnableHookModel(isEnable);
        }

        // Empty slots are not in the dictionary, so only filled slots get their hook icon from the
        // selection.
        foreach (KeyValuePair<int, MedalUI_MedalEquipItem> pairItem in m_dicMedalItems) {
            bool isHook = m_Control.CheckMedalIsInSelectList(pairItem.Key);
            pairItem.Value.EnableHookIcon(isHook);
        }
    }

    /// <summary>
    /// 从控件中拿出来显示勋章的父控件，依次设置信息
    /// </summary>
    /// <param name="nPage">页号</param>
    /// <param name="listIDs">勋章ID列表</param>
    public void CreateMedalEquipItems(int nPage, List<byte> listIDs) {
        m_dicMedalItems.Clear();
        m_nUsePos = 0;
        for (int i = 0; i < listIDs.Count; ++i) {
            MedalUI_MedalEquipItem tempItem = GetEmptyItemNode();
            if (tempItem != null) {
                tempItem.SetEquipTitle(listIDs[i]);
                int nMedalID = MedalData.GetMedalIDOnUsingPos(listIDs[i]);
                if (nMedalID != 0) {
                    MedalInfo tempInfo = MedalData.GetMedalInfo(nMedalID);
                    tempItem.InitEquipItem(tempInfo);
                    if (tempInfo != null) {
                        // Dictionary.Add throws if the same medal ID appears twice in one page.
                        m_dicMedalItems.Add(tempInfo.m_nID, tempItem);

                        if (m_Control.IsHookModel) {
                            bool isHook = m_Control.CheckMedalIsInSelectList(tempInfo.m_nID);
                            tempItem.EnableHookIcon(isHook);
                        }

                        bool isOnShow = MedalData.CheckMedalOnShow(tempInfo.m_nID);
                        tempItem.SetCurMedalOnShow(isOnShow);
                    }
                    // Hook mode is passed for any non-zero ID, but the item forces it off itself
                    // when its info is null.
                    tempItem.EnableHookModel(m_Control.IsHookModel);
                } else {
                    tempItem.InitEquipItem(null);
                    tempItem.EnableHookIcon(false);
                    tempItem.EnableHookModel(false);
                    tempItem.SetCurMedalOnShow(false);
                }
            }
        }

        //多余的组件应该被隐藏掉
        FreeEmptyItemNode(listIDs.Count);
        // SyncCell gets this page number and the page count computed by the controller's
        // InitEquipList.
        mParentGrid.SyncCell(nPage, m_Control.MaxPage);

    }

    public void EnableHookIcon(int nKey, bool isEnable) {
        if (m_dicMedalItems.ContainsKey(nKey)) {
            m_dicMedalItems[nKey].EnableHookIcon(isEnable);
        } else {
            Debug.LogError("Medal_UseMedalUnit EnableHookIcon,m_dicMedalItems not contain key :" + nKey);
        }
    }

    /// <summary>
    /// 先准备好一组available的勋章框
    /// </summary>
    /// <returns>勋章Item</returns>
    MedalUI_MedalEquipItem GetEmptyItemNode() {
        MedalUI_MedalEquipItem returnObj = null;
        // 为了减少从模板实例化Item的次数,如果这一个 模板上 已经实例化过Item ++ 则将Item重置即可
        if (m_ListItem.Count <= m_nUsePos) {
            GameObject objTempItem = (GameObject)Instantiate(m_preItem.gameObject);
            if (objTempItem != null) {
                objTempItem.transform.localScale = Vector3.one;
                returnObj = objTempItem.GetComponent<MedalUI_MedalEquipItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(objTempItem);
            } else {
                Debug.LogError("MedalUI_MedalEquipUnit GetEmptyItemNode, Instantiate return null object.");
            }
        } else {
            returnObj = m_ListItem[m_nUsePos];
        }
        if (returnObj != null) {
            returnObj.gameObject.SetActive(true);
        } else {
            Debug.LogError("MedalUI_MedalEquipUnit GetEmptyItemNode, returnObj can not be null.");
        }
        // m_nUsePos advances even when instantiation fails, so later keys keep their positions;
        // the caller skips the null item.
        ++m_nUsePos;
        return returnObj;
    }

    /// <summary>
    /// 隐藏从索引开始到最后的Item
    /// </summary>
    /// <param name="nPos">Item索引位置</param>
    public void FreeEmptyItemNode(int nPos) {
        // With five pooled items and three keys, items 3 and 4 are freed and hidden, and m_nUsePos
        // returns to 0 for the next fill.
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count) {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; ++i) {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItems() {
        for (int i = 0; i < m_ListItem.Count; ++i) {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
