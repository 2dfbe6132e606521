using UnityEngine;

/// <summary>
/// 活动中心：工作室分享奖励
/// </summary>
public class ShareUI_StudioRewordControl : MonoBehaviour
{
    public void InitChargeReward(bool reposition)
    {
    }
}
