/*
 * Panel that hosts the relation list and friend list used to choose red packet recipients, and
 * exposes the friend list's selected role IDs and count. Open shows the panel, binds the relation
 * list to the friend list and this controller, resets the friend list's relation and filter, loads
 * relation 0 and collapses the dropdown. Hide collapses the dropdown and resets the arrow.
 * ClearData drops the current selections.
 */
using System.Collections.Generic;

using PrideLor.Client.Network;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network.RedPacket;

using UnityEngine;


public class RedPacket_FriendSelectCtrl : NetMonoBehaviour
{
    [SerializeField]
    private RedPacket_RelationList m_RelationList;
    [SerializeField]
    private RedPacket_FriendList m_FriendList;

    [SerializeField]
    private GameObject m_FriendPanel;
    [SerializeField]
    private GameObject m_DropDown;
    [SerializeField]
    private GameObject m_Arrow;

    public List<uint> SelectedList
    {
        get
        {
            return m_FriendList.SelectedList;
        }
    }
    public int SelectCount
    {
        get
        {
            return m_FriendList.SelectCount;
        }
    }

    public void Open()
    {
        UIUtils.SetActive(m_FriendPanel, true);
        m_RelationList.InitData(m_FriendList, this);

        if (m_FriendList != null)
        {
            m_FriendList.ClearData();
            // ClearData set the relation to 65535, so passing 0 always counts as a change and
            // rebuilds the full list with no filter.
            m_FriendList.SetRelationId(0);
        }

        m_DropDown.SetActive(false);
    }

    public void ClearData()
    {
        if(m_FriendList != null)
        {
            m_FriendList.ClearSelectData();
        }
    }

    private void OnClickDropDown()
    {
        m_DropDown.SetActive(!m_DropDown.activeSelf);
        // Each click turns the arrow 180 degrees from its current pose, so it flips on every
        // toggle. Hide sets it back to zero rotation.
        m_Arrow.transform.Rotate(0, 0, 180);

    }

    public void Hide()
    {
        m_DropDown.SetActive(false);
        m_Arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
