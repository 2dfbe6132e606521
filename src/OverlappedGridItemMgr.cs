/*
 * Serializable helper that creates a cell's fixed set of items once from a prefab, through a
 * DragpanelItemCache that is built on first use, and then hands those items out by index.
 */
using System;

using UnityEngine;

[Serializable]
public class OverlappedGridItemMgr {
    [SerializeField]
    private OverlappedItemBase m_ItemPrefab;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    private OverlappedItemBase[] mItemArr;

    private DragpanelItemCache<OverlappedItemBase> m_ItemCache;
    /// <summary>
    /// Built on first access, so m_ItemPrefab must be set by then.
    /// </summary>
    public DragpanelItemCache<OverlappedItemBase> ItemCache {
        get {
            if( null == m_ItemCache ) {
                m_ItemCache = new DragpanelItemCache<OverlappedItemBase>( m_ItemPrefab.gameObject, m_SimpleGrid, m_Shifting ) ;
            }
            return m_ItemCache ;
        }
    }

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    public void CreateItems(int itemCount, object itemCtrl, UIOverlappedGrid overlappedGrid) {
        // Only the first call that has a prefab creates items; later calls keep the existing array
        // even if itemCount differs. A slot stays null when the cache returns no item.
        if (null != m_ItemPrefab && null == mItemArr) {
            mItemArr = new OverlappedItemBase[itemCount];
            for (int i = 0; i < itemCount; ++i) {
                OverlappedItemBase item = ItemCache.OccupyItem();
                if (null != item) {
                    mItemArr[i] = item;
                    item.CurIndex = i;
                    item.SetOverlappedItemCtrl(itemCtrl, m_SimpleGrid);
                    if (null != item.OverlappedContents) {
                        item.OverlappedContents.Grid = overlappedGrid;
                    }
                    item.SetOverlappedContent(overlappedGrid);
                }
            }
        }
    }

    public OverlappedItemBase GetItem(int index) {
        // Returns null before any items exist, and for indexes at or past the array length.
        if( null != mItemArr && index < mItemArr.Length ) {
            return mItemArr[index];
        }
        return null;
    }

    public UISimpleGrid GetSimpleGrid() {
        return m_SimpleGrid;
    }
}
