/*
 * Rebuilds a grid of name rows from a member list. Each call first destroys the rows the previous
 * call made, then, only when the list, grid and prefab are all set, adds one prefab copy per
 * member in list order, writes the member's role name into its label and lays the grid out again.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// The catwalk back-room member list of the amusement room: one name row a member.
/// </summary>
public class CatWalkAmuseUI_MemberControl : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private GameObject m_Owner;
    private List<GameObject> m_Items = new List<GameObject>();

    public void InitMemberControl(GameObject owner, List<TShowMemberInfo> members)
    {
        m_Owner = owner;
        // Old rows go before the null checks, so a null list still empties the grid.
        for (int i = 0; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        if (members == null || m_Grid == null || m_ItemPrefab == null)
        {
            return;
        }
        for (int i = 0; i < members.Count; ++i)
        {
            GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab);
            // A copy without a label is still added and tracked, just left blank.
            UILabel label = item.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = members[i].m_strRoleName;
            }
            m_Items.Add(item);
        }
        m_Grid.Reposition();
    }
}
