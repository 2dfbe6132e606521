/*
 * Fills one friend-circle summary row: the relation name as given, plus the total and active
 * counts, each shown through its own tip key. FriendCircleCtrl calls InitItemInfo once per row.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class FriendCircleItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_RelationName;
    [SerializeField]
    UILabel m_AllCount;
    [SerializeField]
    UILabel m_ActiveCount;

    public void InitItemInfo(string name, uint allCount, uint activeCount)
    {
        UIUtils.LabelShow(m_RelationName, name);
        UIUtils.LabelShow(m_AllCount, "FriendCircle_AllCount", allCount.ToString());
        UIUtils.LabelShow(m_ActiveCount, "FriendCircle_ActiveCount", activeCount.ToString());
    }
}
