/*
 * A Unity component that stores the friend list and the friend selection controller passed to
 * InitData; it keeps only the references.
 */
using UnityEngine;

/// <summary>
/// 发红包时选择好友的关系页签列表
/// </summary>
public class RedPacket_RelationList : MonoBehaviour
{
    private RedPacket_FriendList m_FriendList;
    private RedPacket_FriendSelectCtrl m_SelectCtrl;

    public void InitData(RedPacket_FriendList friendList, RedPacket_FriendSelectCtrl selectCtrl)
    {
        m_FriendList = friendList;
        m_SelectCtrl = selectCtrl;
    }
}
