using UnityEngine;

/// <summary>
/// 活动中心：在线时长奖励
/// </summary>
public class ActivityUI_OnLineTimeRewardControl : MonoBehaviour
{
    public void InitOnLineReward(bool reposition, bool needJump)
    {
    }
}
