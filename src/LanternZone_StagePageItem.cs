/*
 * Shows one page of a lantern zone map: a background texture loaded asynchronously from the
 * current zone's map name, plus a grid of LanternZone_StageItem nodes built from a reusable item
 * cache. SetPageInfo resets the cache and initializes one node per stage on the page.
 * LanternZone_StagePageList uses the two lookup methods to find a node or its local position by
 * stage index when moving the stage marker. ReleaseBackground returns the loaded texture and falls
 * back to the default one.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Loader;

public class LanternZone_StagePageItem : DragpanelItem
{
    [SerializeField]
    private UITexture m_Background;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private Texture2D m_texDefault;
    [SerializeField]
    private GameObject m_LoadingTexture;

    private LanternZone_StagePageList m_Control;
    private DragpanelItemCache<LanternZone_StageItem> m_ItemCache;
    /// <summary>
    /// Keeps the name the texture was requested with, so ReleaseBackground releases that same name.
    /// </summary>
    private string m_MapIconName = string.Empty;

    void SetDefaultTexture()
    {
        m_Background.mainTexture = m_texDefault;
    }

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Called when the async load completes. A missing texture is logged and the default texture
    /// stays, but either way the loading indicator is hidden.
    /// </summary>
    private void LoadIconFinish(string strIcon)
    {
        Texture tex = IconLoader.GetTexture(strIcon);
        if (tex != null)
        {
            m_Background.mainTexture = tex;
        }
        else             
        {
            Debug.LogError("LanternZone_StagePageItem LoadIconFinish, There is no Icon : " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// The default texture is set before the async load starts, so the page never shows the
    /// previous zone's map while loading. With no current zone, nothing is loaded and the default
    /// remains.
    /// </summary>
    public void SetPageInfo(LanternZoneStagePageInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
    {
        if(info == null)
        {
            Debug.Log("Set Page Info Error: info is null");
            return;
        }
        //LoadBackGround
        SetDefaultTexture();
        if (LanternData.m_CurZoneInfo != null)
        {
            m_MapIconName = LanternData.m_CurZoneInfo.m_ZoneMapName;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(LanternData.m_CurZoneInfo.m_ZoneMapName, LoadIconFinish);
        }
        else
        {
            Debug.Log("Set Page Info Texture Error: CurZoneInfo is null");
        }        
        m_Control = control;
        // The cache is built lazily on first use. It is reset on every call so a reused page
        // recycles its stage nodes instead of creating new ones.
        if(m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternZone_StageItem>(m_Prefab, m_Grid);
        }
        m_ItemCache.ResetCache();
        for(int i=0;i<info.m_PageStageList.Count;++i)
        {
            // A null item from the cache is skipped, so that stage gets no node on this page.
            LanternZone_StageItem item = m_ItemCache.OccupyItem();
            if(item != null)
            {
                item.InitStageInfo(info.m_PageStageList[i], m_Control, param);
            }
        }
    }

    /// <summary>
    /// Releases using the same callback that was passed when loading, then restores the default
    /// texture.
    /// </summary>
    public void ReleaseBackground()
    {
        IconLoader.ReleaseTexture(m_MapIconName, LoadIconFinish);
        SetDefaultTexture();
    }

    /// <summary>
    /// Linear search returning the first node whose stage index matches, or null when none on this
    /// page does.
    /// </summary>
    public LanternZone_StageItem GetCurStageItemByIndex(byte index)
    {
        LanternZone_StageItem item = null;
        List<LanternZone_StageItem> ItemList = m_ItemCache.ItemList;
        int length = ItemList.Count;
        for (int i = 0; i < length; ++i)
        {
            LanternZone_StageItem curItem = ItemList[i];
            if(curItem != null)
            {
                if (curItem.StageIndex == index)
                {
                    item = curItem;
                    break;
                }
            }
            else
            {
                Debug.LogError("LanternZone_StagePageItem LanternZone_StageItem failed.LanternZone_StageItem can not be null.");
            }
        }
        return item;
    }

    /// <summary>
    /// Returns Vector3.zero when no node matches, which cannot be told apart from a node placed at
    /// the origin.
    /// </summary>
    public Vector3 GetCurStagePosByIndex(byte index)
    {
        Vector3 stagePosition = Vector3.zero;
        List<LanternZone_StageItem> ItemList = m_ItemCache.ItemList;
        int length = ItemList.Count;
        for (int i = 0; i < length; ++i)
        {
            LanternZone_StageItem curItem = ItemList[i];
            if(curItem != null)
            {
                if (curItem.StageIndex == index)
                {
                    stagePosition = curItem.transform.localPosition;
                    break;
                }
            }
            else
            {
                Debug.LogError("LanternZone_StagePageItem GetCurStagePosByIndex failed.LanternZone_StageItem can not be null.");
            }
        }
        return stagePosition;
    }
}
