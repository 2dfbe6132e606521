/*
 * A Unity component that holds the grab records of one red packet, as given to InitData.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.RedPacket;

/// <summary>
/// 红包被抢记录列表
/// </summary>
public class RedPacket_GrabList : MonoBehaviour
{
    private List<RedPacketGrabMsg> m_GrabList = new List<RedPacketGrabMsg>();

    public void InitData(List<RedPacketGrabMsg> grabList)
    {
        // Keeps the caller's list itself, not a copy.
        m_GrabList = grabList;
    }
}
