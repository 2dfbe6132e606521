/*
 * Builds a draggable grid of photo wall style entries and forwards each entry's try, choose and
 * unlock clicks to the owner's delegates as that entry's style data. RefreshUI rebuilds the whole
 * grid from StylesData. Init lazily creates the item cache and the ID lookup, ResetStylesList
 * returns every item to the cache and clears the lookup, and then one cached item is taken for
 * each style. The ID lookup lets RefreshUI(style) and RefreshUI_uninit reach the existing entries
 * without a rebuild. StylesData must be set before RefreshUI is called.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic.Couple;
using UnityEngine;

// 照片墙 类型选择界面
class PhotoWallUI_styles : MonoBehaviour {

    public Action<IPhotoWallStyle> Del_choose { get; set; }
    public Action<IPhotoWallStyle> Del_try { get; set; }
    public Action<IPhotoWallStyle> Del_unlock { get; set; }

    [SerializeField]
    UISimpleGrid m_gridStyles;
    [SerializeField]
    UIDraggablePanel m_dragPanel;
    [SerializeField]
    GameObject m_Preb;

    public List<IPhotoWallStyle> StylesData { get; set; }
    public IPhotoWallStyle CurStyleUsing { get; set; }

    DragpanelItemCache<PhotoWallUI_styleItem> m_ItemCache;
    Dictionary<int, PhotoWallUI_styleItem> m_dicItems;

    public void RefreshUI()
    {
        InitStyleList();
    }

    // 刷新指定Styledata的Cache
    public void RefreshUI(IPhotoWallStyle style)
    {
        // Only updates an entry built by the last full refresh. A style whose ID is not in the
        // lookup, or a call made before any refresh, does nothing. style itself must not be null,
        // because its ID is read.
        if(null != m_dicItems && m_dicItems.ContainsKey(style.ID))
        {
            PhotoWallUI_styleItem item = m_dicItems[style.ID];
            item.StyleData = style;
            item.RefreshUI();
        }
    }

    public void RefreshUI_uninit()
    {
        if (null != m_dicItems)
	    {
            foreach (var data in m_dicItems)
            {
                data.Value.RfreshUI_uinit();
	        }
	    }
    }

    void Init()
    {
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<PhotoWallUI_styleItem>(m_Preb, m_gridStyles);
        }
        if(null == m_dicItems)
        {
            m_dicItems = new Dictionary<int, PhotoWallUI_styleItem>();
        }

        // The prefab is handed to the cache as a template and is kept hidden itself.
        m_Preb.gameObject.SetActive(false);
    }

    void InitStyleList()
    {
        Init();
        ResetStylesList();

        List<IPhotoWallStyle> lstStyles = StylesData;
        for (int i = 0; i < lstStyles.Count; i++)
        {
            PhotoWallUI_styleItem item = m_ItemCache.OccupyItem();
            if (null != item)
            {
                IPhotoWallStyle data = lstStyles[i];

                item.Del_try = OnDel_try;
                item.Del_choose = OnDel_choose;
                item.Del_unlock = OnDel_unlock;
                item.StyleData = data;
                item.RefreshUI();

                // If two styles share an ID, both get entries, but only the first can be reached
                // by ID, so RefreshUI(style) updates only that one.
                if (false == m_dicItems.ContainsKey(data.ID))
                {
                    m_dicItems.Add(data.ID, item);
                }
            }
        }

        m_dragPanel.ResetPosition();
    }
    void ResetStylesList()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }

        if (null != m_dicItems &&
            0 < m_dicItems.Count)
        {
           	m_dicItems.Clear();
        }
    }

    /// <summary>
    /// Each handler unwraps the clicked entry to its StyleData. A click arrives with no delegate
    /// set is simply ignored.
    /// </summary>
    void OnDel_try(PhotoWallUI_styleItem com)
    {
        if (null != Del_try)
        {
            Del_try(com.StyleData);
        }
    }
    void OnDel_choose(PhotoWallUI_styleItem com)
    {
        if (null != Del_choose)
        {
            Del_choose(com.StyleData);
        }
    }
    void OnDel_unlock(PhotoWallUI_styleItem com)
    {
        if (null != Del_unlock)
        {
            Del_unlock(com.StyleData);
        }
    }
}
