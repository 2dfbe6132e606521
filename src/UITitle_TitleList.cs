/*
 * Fills a draggable grid with a tab's titles. Awake attaches the controller and then the drag
 * panel, the order that UITitleItem.OnCellCreate reads them in. InitData empties the grid first,
 * then adds and refreshes, resetting scroll each time.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Title;

/// <summary>
/// 称号列表
/// </summary>
public class UITitle_TitleList : MonoBehaviour
{
    #region 变量   
    /// <summary>
    /// 引用控制器
    /// </summary>
    [SerializeField]
    UITitleCtrl m_Control = null;
    /// <summary>
    /// 拖拉窗口
    /// </summary>
    [SerializeField]
    UIDraggablePanel m_DragPanel = null;   
    /// <summary>
    /// 拖拉列表
    /// </summary>
    [SerializeField]
    UIDraggableGrid m_DragGrid = null;
    /// <summary>
    /// 坐标偏移量
    /// </summary>
    [SerializeField]
    Vector3 m_ShiftOffset = Vector3.zero;
    #endregion
    #region Unity主循环
    void Awake()
    {
        m_DragGrid.InitOffset(m_ShiftOffset);
        m_DragGrid.AttachData(m_Control);
        m_DragGrid.AttachData(m_DragPanel);     
    }
    #endregion


    public void InitData(List<CTitleInfo> datas)
    {
        m_DragGrid.ClearData();
        // Refreshing and resetting after clearing empties the visible cells even when datas is
        // null or empty.
        m_DragGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        AddData(datas);
        m_DragGrid.RefreshGrid();

        // The second reset scrolls back to the top once the new cells exist.
        m_DragPanel.ResetPosition();
    }

    private void AddData(List<CTitleInfo> datas)
    {
        if(null!=datas)
        {
            for(int i = 0;i<datas.Count;i++)
            {
                m_DragGrid.AddData(datas[i]);
            }
        }
    }
}
