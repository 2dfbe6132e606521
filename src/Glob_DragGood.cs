/*
 * A draggable list cell that shows its item data through a GlobUI_GoodsItem. It links its drag
 * contents to the owning panel so that dragging over the cell scrolls the panel.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;

public class Glob_DragGood : DragablePanelItemBase
{
    [SerializeField]
	GlobUI_GoodsItem m_GoodsItem	= null;
    [SerializeField]
    UIDragPanelContents m_Content	= null;

    public override void RefreshItem()
    {
		if(m_GoodsItem!=null)
		{
			// m_ItemUIData is held by the base class and handed to the goods item unchanged.
			m_GoodsItem.InitGlobItem(m_ItemUIData);
		}
    }

    public override void SetItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // Only a UIDraggablePanel controller is used; other controller types leave the contents
        // unlinked.
        if (ctrl is UIDraggablePanel)
        {
            if(m_Content != null)
            {
                m_Content.draggablePanel = ctrl as UIDraggablePanel;
            }
        }
    }

    void OnClick()
    {
        // Clicks are forwarded only for IItemBriefInfo data; SendMessage calls OnClickEvent on the
        // components of the goods item's GameObject.
        if (m_ItemUIData is IItemBriefInfo)
        {
            m_GoodsItem.SendMessage("OnClickEvent");
        }
    }
}
