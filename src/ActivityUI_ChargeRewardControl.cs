using UnityEngine;

/// <summary>
/// 活动中心：累计充值奖励
/// </summary>
public class ActivityUI_ChargeRewardControl : MonoBehaviour
{
    public void InitChargeReward(bool reposition)
    {
    }
}
