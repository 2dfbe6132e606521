/*
 * Copies the group's member map into a list, sorts it with CompareMember, and writes the member
 * count and one "title name" line per member into two labels. Both RefreshMemberList overloads
 * ignore their argument and rebuild everything, so a change to one member or to many costs the
 * same full rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The member tab of the my-dance-group window: the members, higher positions first, then those
/// online (state 0), then by total contribution.
/// </summary>
public class MyDanceGroupUI_Member : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelMemberCount = null;
    [SerializeField]
    private UILabel m_LabelMemberNames = null;

    private List<DanceGroupMember> m_MemberList = new List<DanceGroupMember>();

    public List<DanceGroupMember> MemberList
    {
        get { return m_MemberList; }
    }

    public void InitMemberList()
    {
        // A new list is made on every call, so a caller that kept an earlier MemberList reference
        // still holds the old, unsorted-by-now snapshot.
        m_MemberList = new List<DanceGroupMember>(MyDanceGroupData.m_GroupMemberMap.Values);
        m_MemberList.Sort(CompareMember);
        // Shows current over maximum, for example 12 members of 30 gives "12/30".
        m_LabelMemberCount.text = m_MemberList.Count + "/" + MyDanceGroupData.m_MyGroupInfo.m_nMaxMemberCount;
        string[] names = new string[m_MemberList.Count];
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            names[i] = MyDanceGroupData.GetPositionTitle(m_MemberList[i].m_nPosition) + " " + m_MemberList[i].m_strRoleName;
        }
        m_LabelMemberNames.text = string.Join("\n", names);
    }

    public void RefreshMemberList(uint roleId)
    {
        InitMemberList();
    }

    public void RefreshMemberList(List<uint> listRoleIds)
    {
        InitMemberList();
    }

    /// <summary>
    /// Position and contribution compare y against x, so larger values come first; state compares x
    /// against y, so 0 comes before 1. Example: both at position 2, both state 0, x with 500 and y
    /// with 300 contribution gives 300.CompareTo(500) = -1, so x is listed first.
    /// </summary>
    private static int CompareMember(DanceGroupMember x, DanceGroupMember y)
    {
        if (x.m_nPosition != y.m_nPosition)
        {
            return y.m_nPosition.CompareTo(x.m_nPosition);
        }
        if (x.m_nState != y.m_nState)
        {
            return x.m_nState.CompareTo(y.m_nState);
        }
        return y.m_nTotalContibution.CompareTo(x.m_nTotalContibution);
    }
}
