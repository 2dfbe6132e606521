/*
 * Builds one row per pending application to join the group and sends one reply that covers all of
 * them. InitApplyList turns each entry of MyDanceGroupData.m_ApplyMemberMap into a row under
 * m_Grid and keeps the rows in m_ManagerApplyItemList. The allow-all and refuse-all handlers then
 * read role IDs from those rows, not from the data map. So InitApplyList must have run since the
 * map last changed, or the reply leaves out new applicants and still names ones already handled.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The applications to join the group, one row each; all of them can be let in or refused at
/// once.
/// </summary>
public class MyDanceGroupUI_Manage_Application : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control = null;
    [SerializeField]
    private UIGrid m_Grid = null;
    [SerializeField]
    private GameObject m_ItemPrefab = null;

    private List<MyDanceGroupUI_Manage_ApplyItem> m_ManagerApplyItemList = new List<MyDanceGroupUI_Manage_ApplyItem>();

    public List<MyDanceGroupUI_Manage_ApplyItem> ManagerApplyItemList
    {
        get { return m_ManagerApplyItemList; }
    }

    public void InitApplyList()
    {
        // Destroys the previous rows before the list is cleared, so calling this again rebuilds
        // the grid instead of stacking duplicate rows.
        for (int i = 0; i < m_ManagerApplyItemList.Count; i++)
        {
            Destroy(m_ManagerApplyItemList[i].gameObject);
        }
        m_ManagerApplyItemList.Clear();
        foreach (ApplyMemberInfo applyInfo in MyDanceGroupData.m_ApplyMemberMap.Values)
        {
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab);
            MyDanceGroupUI_Manage_ApplyItem item = go.GetComponent<MyDanceGroupUI_Manage_ApplyItem>();
            item.SetInfo(applyInfo, m_Control);
            m_ManagerApplyItemList.Add(item);
        }
        // Lays out the children just added; without this the new rows stay at their spawn
        // position.
        m_Grid.Reposition();
    }

    private void OnClickAllowAllBtn()
    {
        ReplyAll(true);
    }

    private void OnClickRefuseAllBtn()
    {
        ReplyAll(false);
    }

    private void ReplyAll(bool allow)
    {
        GameMsg_C2S_ReplyRequestListEnterDanceGroup sendmsg = new GameMsg_C2S_ReplyRequestListEnterDanceGroup();
        sendmsg.m_bAllow = allow;
        sendmsg.m_nRoleIDList = new List<uint>();
        // With no rows the message still goes out, carrying an empty role list.
        for (int i = 0; i < m_ManagerApplyItemList.Count; i++)
        {
            sendmsg.m_nRoleIDList.Add(m_ManagerApplyItemList[i].m_ApplyInfo.m_nRoleID);
        }
        PrideLor.Client.Network.NetworkMgr.SendMsg(sendmsg);
    }
}
