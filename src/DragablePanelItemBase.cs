/*
 * Base for the items of a draggable panel: InitItem stores the item's data, and subclasses
 * implement the controller setup and the refresh.
 */
using System;

/// <summary>
/// 可拖拽Panel拥有的Item的基类
/// </summary>
public abstract class DragablePanelItemBase : DragpanelItem, IUIItemRefresh {
    protected Object m_ItemUIData = null;

    public abstract void RefreshItem();

    public abstract void SetItemCtrl(Object ctrl, UISimpleGrid grid);

    public virtual void InitItem(Object data)
    {
        m_ItemUIData = data;
    }

}
