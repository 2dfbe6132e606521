/*
 * An overlapped-grid cell for a goods item. InitItem stores any data object and redraws it through
 * GlobUI_GoodsItem. Clicks are forwarded only for IItemBriefInfo data. DestroyItem frees the goods
 * item's resources but keeps the stored data.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;

public class Glob_OverlappedGood : OverlappedItemBase 
{
    [SerializeField]
	GlobUI_GoodsItem m_GoodsItem	= null;
    [SerializeField]
    UIOverlappedContents m_Content	= null;

    /// <summary>
    /// Kept after DestroyItem, so a later RefreshItem redraws the same data.
    /// </summary>
    object m_Data					= null;

    void OnClick()
    {
        if (m_Data is IItemBriefInfo)
        {
            m_GoodsItem.SendMessage("OnClickEvent");
        }
    }

    public override void InitItem(object data)
    {
        m_Data = data;
        RefreshItem();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // Accepts either the grid itself or a sibling contents object whose grid is borrowed; any
        // other controller is ignored.
        if (ctrl is UIOverlappedGrid)
        {
            if(m_Content != null)
            {
                m_Content.Grid = ctrl as UIOverlappedGrid;
            }
        }
        else if (ctrl is UIOverlappedContents)
        {
            if (m_Content != null)
            {
                m_Content.Grid = (ctrl as UIOverlappedContents).Grid;
            }
        }
    }

    public override void RefreshItem()
    {
		if(m_GoodsItem!=null)
		{
			m_GoodsItem.InitGlobItem(m_Data);
		}
    }

    public override void DestroyItem()
    {
		if(m_GoodsItem!=null)
		{
			// Frees the display's resources only; the item can be reused by calling InitItem or
			// RefreshItem again.
			m_GoodsItem.FreeResourcesAll();
		}
    }
}
