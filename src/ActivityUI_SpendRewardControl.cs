using UnityEngine;

/// <summary>
/// 活动中心：累计消费奖励，逐档排列
/// </summary>
public class ActivityUI_SpendRewardControl : MonoBehaviour
{
    public Vector3 m_SpendRewardPos = Vector3.zero;

    public void InitSpendReward(bool reposition)
    {
        m_SpendRewardPos = Vector3.zero;
    }

    /// <summary>
    /// 每档排好后，下一档向下移 offset.y
    /// </summary>
    public void SetSpendRewardPos(Vector3 offset)
    {
        m_SpendRewardPos.y -= offset.y;
    }

    public void ClickGetReward(byte index)
    {
        ActivityCenterUI_Control wnd = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        if (wnd != null)
        {
            wnd.RequestGetSpendReward(index);
        }
    }
}
