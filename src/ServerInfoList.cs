/*
 * Builds the scrollable server list by reusing pooled ServerInfoItem rows in one grid. Each call
 * resets the pool and takes one row per server in the order given, so callers control the display
 * order.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 服务器列表;
/// </summary>
public class ServerInfoList : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel m_ParentPanel;

    /// <summary>
    ///	UISimpleGrid实例;
    /// </summary>
    [SerializeField]
    UISimpleGrid m_ItemsGrid;

    [SerializeField]
    GameObject m_Preb;

    [SerializeField]
    ServerInfoCtrl m_Control;

    DragpanelItemCache<ServerInfoItem> m_ItemCache;

    /// <summary>
    /// 向grid中添加Item;
    /// </summary>
    /// <param name="itemList"></param>
    public void InitItemList(List<CParserServerInfo.ServerInfo> itemList, int chooseServerId)
    {
        if (m_ItemCache == null)
        {
            // The pool is created on first use from the prefab and grid and kept for later calls.
            m_ItemCache = new DragpanelItemCache<ServerInfoItem>(m_Preb, m_ItemsGrid);
        }

        m_ItemCache.ResetCache();
        for (int index = 0; index < itemList.Count; index++ )
        {
            ServerInfoItem item = m_ItemCache.OccupyItem();
            if(!item.HasInit())
            {
                // Pooled rows are bound to the control and panel only once; later calls reuse the
                // binding.
                item.InitItem(m_Control, m_ParentPanel);
            }
            // Exactly the rows whose server id equals chooseServerId show the check mark.
            item.IsSelect = itemList[index].m_ServerId == chooseServerId?true:false;
            if (item != null)
            {
                item.Init(itemList[index]);
            }
        }
        // Resets the panel's position after all rows are filled.
        m_ParentPanel.ResetPosition();
    }
}
