/*
 * Fills the scrolling invite list from a list of FriendInfo entries, reusing pooled rows through
 * DragpanelItemCache. Each refresh resets the cache, unchecks any pooled row left checked, fills
 * one row for each non-null entry, and scrolls the panel back to the start.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Medal;


public class Vehicle_InviteList : MonoBehaviour 
{
    [SerializeField]
    private Vehicle_InviteWnd m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoPrefab;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;
    
    /// <summary>
    /// Created on the first SetInviteList call, so ClearInviteList before then does nothing.
    /// </summary>
    private DragpanelItemCache<Vehicle_InviteItem> m_ItemCache;
   
    public void SetInviteList(List<FriendInfo> inviteList,int multiCount)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<Vehicle_InviteItem>(m_GoPrefab, m_SimpleGrid, m_VectShifting);
        }
        m_ItemCache.ResetCache();

        // Unchecks each cached row that is still checked, so selections from an earlier showing do
        // not carry over.
        for (int i = 0; i < m_ItemCache.ItemList.Count; ++i)
        {
			Vehicle_InviteItem item = m_ItemCache.ItemList[i];
			if (null == item)
			{
				continue;
			}
            UIMultiCheckbox _MultiCheckbox = item.GetComponent<UIMultiCheckbox>();
            if (_MultiCheckbox != null)
            {
                if (_MultiCheckbox.isChecked)
                {
                    _MultiCheckbox.CheckedInstantly = false;
                }
            }
        }

        // Null entries are skipped, and so is any entry for which the cache returns no row. The
        // row count can therefore be less than inviteList.Count.
        for (int i = 0; i < inviteList.Count; ++i)
        {
            FriendInfo info = inviteList[i];
            if (info == null)
            {
                continue;
            }
            Vehicle_InviteItem item = m_ItemCache.OccupyItem();
            if (item == null)
            {
                continue;
            }
            // The list's own transform becomes the checkbox group root for every row.
            item.SetInviteItem(info, m_Control, base.transform, multiCount);
        }

        m_DragPanel.ResetPosition();
    }

    public void ClearInviteList()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
