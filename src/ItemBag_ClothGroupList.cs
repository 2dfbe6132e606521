/*
 * Fills the outfit group scroll grid from ClothGroupData.m_listClothGroup. Awake attaches the
 * controller and then the drag panel, and ItemBag_ClothGroupItem.OnCellCreate reads them in that
 * order. InitClothGroupList rebuilds the rows from scratch and resets the scroll position.
 * RefreshClothGroupList only redraws the rows it already has.
 */
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;

public class ItemBag_ClothGroupList : MonoBehaviour
{
    [SerializeField]
    private ItemBag_ClothGroup m_Control = null;
    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;
    [SerializeField]
    private UIDraggableGrid m_DragGrid = null;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        m_DragGrid.InitOffset(m_Shifting);
        m_DragGrid.AttachData(m_Control);
        m_DragGrid.AttachData(m_DragPanel);
    }

    public void InitClothGroupList()
    {
        // Clearing and refreshing before the panel is reset empties the old rows before new data
        // is added.
        m_DragGrid.ClearData();
        m_DragGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        List<ClothGroupInfo> infos = ClothGroupData.m_listClothGroup;
        for (int i = 0; i < infos.Count; ++i)
        {
            m_DragGrid.AddData(infos[i]);
        }
        
        m_DragGrid.RefreshGrid();
    }

    public void RefreshClothGroupList()
    {
        m_DragGrid.RefreshGrid();
    }
}
