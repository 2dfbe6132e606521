/*
 * Fills a draggable grid with one cell per good in the cart's ShoppingCartGoods dictionary, in the
 * dictionary's enumeration order. Awake configures the grid once. InitCartList rebuilds from
 * scratch and resets the scroll position, while AddCartList only reloads the data and leaves
 * RefreshCartList to redraw.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class CartGoodsList : MonoBehaviour
{
    [SerializeField]
    private UIDraggableGrid m_DraggableGrid;

    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    [SerializeField]
    private CartControl m_CartControl;

	[SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

	private Vector3 mScale = Vector3.zero;

    public bool mHasInit = false;

    void Awake()
    {
        m_DraggableGrid.InitOffset(m_Shifting);
        // Attach order matters: CartUnit.OnCellCreate reads item 0 as the CartControl and item 1
        // as the UIDraggablePanel.
        m_DraggableGrid.AttachData(m_CartControl);
        m_DraggableGrid.AttachData(m_DraggablePanel);
		// Each axis gets 0 when the panel's scale on it is about zero and 1 otherwise.
		mScale.x = Mathf.Approximately(m_DraggablePanel.scale.x, 0f) ? 0f : 1f;
		mScale.y = Mathf.Approximately(m_DraggablePanel.scale.y, 0f) ? 0f : 1f;
    }

    public void InitCartList()
    {
        mHasInit = true;

        m_DraggableGrid.ClearData();
        m_DraggableGrid.RefreshGrid();

        m_DraggablePanel.ResetPosition();

        AddCartListData();

        m_DraggableGrid.RefreshGrid();
    }

    public void AddCartList()
    {
        m_DraggableGrid.ClearData();

        AddCartListData();
    }

    public void RefreshCartList()
    {
        m_DraggableGrid.RefreshGrid();
    }

    private void AddCartListData()
    {
        Dictionary<uint, MallGood> infoGoods = m_CartControl.ShoppingCartGoods;
        if (infoGoods != null)
        {
            foreach (uint key in infoGoods.Keys)
            {
                m_DraggableGrid.AddData(infoGoods[key]);
            }
        }
    }
}
