/*
 * Friend list for choosing red packet recipients. It keeps the current relation group and search
 * text, rebuilds the shown list only when one of them changed, and otherwise only asks the grid to
 * redraw row states. Selections live in a CheckHelper shared with every row. Its all-check event,
 * subscribed while the list is enabled, keeps the check-all box in step. Relation 0 selects the
 * full friend list; any other ID is looked up in FriendData.m_FriendCallMap.
 */
using System;
using System.Collections.Generic;

using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;

using UnityEngine;
using Object = UnityEngine.Object;

public class RedPacket_FriendList : MonoBehaviour
{
    [SerializeField]
    private OverlappedGrid m_OverlappedGrid;
    [SerializeField]
    private UICheckboxExtern m_CheckAll;

    /// <summary>
    /// 65535 means no relation is chosen yet, so the first SetRelationId with any real ID,
    /// including 0, sets m_DataChanged.
    /// </summary>
    private ushort m_CurRelationID = 65535;
    private string m_CurFilterText;
    private bool m_DataChanged;
    private List<FriendInfo> m_CurDatas = new List<FriendInfo>();
    private CheckHelper<FriendInfo> m_CheckHelper = new CheckHelper<FriendInfo>();

    public List<uint> SelectedList
    {
        get
        {
            // Null entries map to role ID 0, so a null in the checked set adds a 0 to the result.
            return m_CheckHelper.ConvertAll<uint>((FriendInfo info) => { return info != null ? info.m_nRoleID : 0; });
        }
    }
    public int SelectCount
    {
        get
        {
            return m_CheckHelper != null ? m_CheckHelper.CheckedCount : 0;
        } 
    }

    public void OnEnable()
    {
        m_CheckHelper.RegestAllCheckChange(RefreshAllSelectState);
    }

    public void OnDisable()
    {
        m_CheckHelper.UnRegestAllCheckChange(RefreshAllSelectState);
    }

    public void ClearData()
    {
        // Resetting to 65535 makes the next SetRelationId rebuild the list. The selections in
        // m_CheckHelper are kept; ClearSelectData clears those.
        m_CurRelationID = 65535;
        m_CurFilterText = null;
    }

    public void ClearSelectData()
    {
        m_CheckHelper.ClearData();
    }

    public void SetRelationId(ushort relationID)
    {
        if (m_CurRelationID != relationID)
        {
            m_CurRelationID = relationID;
            m_DataChanged = true;
        }
        RefreshGrid();
    }

    private void RefreshGrid()
    {
        if (m_DataChanged)
        {
            m_DataChanged = false;
            List<FriendInfo> relationList = null;
            // When the map is null, a non-zero ID falls back to the full friend list. When the map
            // lacks the ID, TryGetValue leaves relationList null.
            if (m_CurRelationID != 0 && FriendData.m_FriendCallMap != null)
            {
                FriendData.m_FriendCallMap.TryGetValue(m_CurRelationID, out relationList);
            }
            else
            {
                relationList = FriendData.m_FriendList;
            }

            m_CurDatas = null;

            if (String.IsNullOrEmpty(m_CurFilterText)) //全部显示
            {
                m_CurDatas = relationList;
            }
            else if (relationList != null && relationList.Count > 0)
            {
                m_CurDatas = new List<FriendInfo>();
                FriendInfo info = null;
                string nick = null;
                for (int index = 0; index < relationList.Count; ++index)
                {
                    info = relationList[index];
                    if (info == null)
                    {
                        continue;
                    }

                    if (!String.IsNullOrEmpty(info.m_strRoleName) && info.m_strRoleName.Contains(m_CurFilterText))
                    {
                        m_CurDatas.Add(info);
                        // The continue keeps a friend from being added twice when both names
                        // match.
                        continue;
                    }

                    nick = FriendData.GetFriendDisplayName(info);
                    if (!String.IsNullOrEmpty(nick) && nick.Contains(m_CurFilterText))
                    {
                        m_CurDatas.Add(info);
                        continue;
                    }
                }
            }

            // The helper's ShowList and the grid both receive the same filtered list, and the grid
            // is handed the helper so every row shares it.
            m_CheckHelper.ShowList = m_CurDatas;
            if (m_OverlappedGrid != null)
            {
                m_OverlappedGrid.RefreshGrid<FriendInfo>(m_CurDatas, m_CheckHelper);
            }
        }
        else
        {
            if (m_OverlappedGrid != null)
            {
                m_OverlappedGrid.RefreshState();
            }
        }
    }

    private void OnCheckAllSelect(bool isCheck)
    {
        if (m_CheckHelper != null)
        {
            // Only the currently shown entries are passed, so the check-all box acts on the
            // filtered view.
            m_CheckHelper.SetChecked(m_CurDatas, isCheck);
        }
        RefreshGrid();
    }

    private void OnSubmit(string text)
    {
        // Submitting the same text again skips the rebuild and only redraws row states.
        if (m_CurFilterText != text)
        {
            m_CurFilterText = text;
            m_DataChanged = true;
        }
        RefreshGrid();
    }

    private void RefreshAllSelectState(bool isCheck)
    {
        if (m_CheckAll != null)
        {
            // Mirrors the helper's all-checked state onto the check-all box, then redraws the
            // rows.
            m_CheckAll.CheckedWithoutSendMsg = isCheck;
        }
        RefreshGrid();
    }
}
