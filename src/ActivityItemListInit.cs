using UnityEngine;

/// <summary>
/// 活动中心左侧的活动列表
/// </summary>
public class ActivityItemListInit : MonoBehaviour
{
    private byte m_ActType;

    /// <summary>
    /// 初始化列表，type 为要选中的活动类型
    /// </summary>
    public void InitActivityItemList(byte type)
    {
        m_ActType = type;
        RefreshActivityItemList();
    }

    /// <summary>
    /// 只刷新列表
    /// </summary>
    public void RefreshActivityItemList()
    {
    }
}
