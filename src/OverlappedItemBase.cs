/*
 * Abstract base for items in an overlapped grid cell. Subclasses initialize from one data object,
 * refresh, clean up and accept a controller, and CurIndex stays -1 until the item manager assigns
 * a slot.
 */
using UnityEngine;


public abstract class OverlappedItemBase : DragpanelItem {

    public abstract void InitItem(object data);

    public abstract void RefreshItem();

    public abstract void DestroyItem();

    public abstract void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid);
    private int m_CurIndex = -1;

    public int CurIndex {
        get {
            return m_CurIndex;
        }
        set {
            m_CurIndex = value;
        }
    }

    public virtual UIOverlappedContents OverlappedContents { get { return null; } }

    public virtual void SetOverlappedContent(UIOverlappedGrid grid) { }
}
