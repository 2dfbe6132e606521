/*
 * Fills a draggable panel with goods items for a list of item ids and reuses cached item
 * instances. Init resets the cache, occupies one item per id and initialises it, then resets the
 * panel's scroll position. A null list leaves the panel empty.
 */
using PrideLor.Client.Common;
using System.Collections.Generic;
using UnityEngine;

public class HandbookUI_RecommendedList : MonoBehaviour
{
    [SerializeField]
    private GameObject      mItemPrefab;
    [SerializeField]
    private UISimpleGrid    mGrid;
    [SerializeField]
    private UIDraggablePanel mDragPanel;

    private DragpanelItemCache<GlobUI_GoodsItem> mItemCache;

    private DragpanelItemCache<GlobUI_GoodsItem> ItemCache {
        get {
            // Built lazily on first access, so the serialized prefab and grid are read only when
            // Init first needs them.
            if (mItemCache == null)
            {
                mItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(mItemPrefab, mGrid);
            }
            return mItemCache;
        }
    }

    public void Init (List<uint> itemList)
    {
        ItemCache.ResetCache();
        if (itemList != null) 
        {
            for (int index = 0; index < itemList.Count; index++)
            {
                var goodsItem = ItemCache.OccupyItem();
                if (goodsItem != null)
                {
                    goodsItem.InitGlobItem(itemList[index]);
                }
            }
        }
        mDragPanel.ResetPosition();
    }
}
