/*
 * Fills a draggable panel with ViewGuideItem entries from a list of guide infos, reusing items
 * through a DragpanelItemCache. On the next frame it either scrolls to the entry for the current
 * song mode or resets the panel position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewItemList : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel m_ParentPanel;
    [SerializeField]
    UISimpleGrid m_ItemsGrid;
    [SerializeField]
    GameObject m_Preb;
    [SerializeField]
    UIViewGuide_Ctrl m_ViewGuideCtrl;
    [SerializeField]
    Transform m_Dock;
    [SerializeField]
    Transform m_DockTL;
    [SerializeField]
    Transform m_DockBR;

    DragpanelItemCache<ViewGuideItem> m_ItemCache;        

    /// <summary>
    /// 刷新列表
    /// </summary>
    /// <param name="itemList">物品列表</param>
    /// <param name="needJump">是否跳到指定位置</param>
    /// <param name="curMode">当前模式</param>
    public void InitItemList(List<PrideLor.Client.Common.ViewGuideInfo> itemList, bool needJump, PrideLor.Client.Common.SongMode curMode)
    {
        if (this.m_ItemCache == null)
        {
            // The cache is made once and reset on every call before items are taken from it.
            this.m_ItemCache = new DragpanelItemCache<ViewGuideItem>(this.m_Preb, this.m_ItemsGrid, this.m_ParentPanel);
        }
        this.m_ItemCache.ResetCache();

        //下次显示的距离
        Vector3 difPanelPost = Vector3.zero;

        PrideLor.Client.Common.ViewGuideInfo curInfo;

        for (int i = 0; i < itemList.Count; ++i)
        {
            ViewGuideItem item = this.m_ItemCache.OccupyItem();
            curInfo = itemList[i];
            if (item != null)
            {
                if (!item.HasInit())
                {
                    item.DragablePanelItemShow(this.m_DockTL, this.m_DockBR);
                }
                item.SetViewGuideCtrl(this.m_ViewGuideCtrl);
                item.Init(curInfo);
                // Only a Mode entry whose byte matches curMode sets the target; with several
                // matches the last one wins, and with none the target stays the zero vector.
                if (curInfo.m_GuideType == PrideLor.Client.Common.ViewGuideType.Mode && (byte)curInfo.m_Data == (byte)curMode) //当前模式
                {
                    difPanelPost = item.transform.position;
                }
            }
        }
    
        // The caller's list is emptied after use.
        itemList.Clear();
        StartCoroutine(this.SetPanelPosition(needJump, difPanelPost));
        return;
    }

    IEnumerator SetPanelPosition(bool needJump, Vector3 destPos)
    {
        // Yielding a value that is not a special yield instruction waits one frame, so the panel
        // moves on the next frame.
        yield return 1;        
        if (needJump)
        {
            this.m_ParentPanel.JumpToDestPosition(destPos, this.m_Dock.position);
        }
        else 
        {
            this.m_ParentPanel.ResetPosition();
        }
        yield break;
    }
}
