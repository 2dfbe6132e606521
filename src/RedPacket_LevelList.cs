using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.RedPacket;

/// <summary>
/// 红包的多级祝福进度列表
/// </summary>
public class RedPacket_LevelList : MonoBehaviour
{
    /// <summary>
    /// 返回进度标记的 x 坐标
    /// </summary>
    public float InitData(List<RedPacketConfig> configList, List<uint> blessingProgress, RedPacket_TypeMgr typeMgr)
    {
        return 0f;
    }
}
