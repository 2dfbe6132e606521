using UnityEngine;

/// <summary>
/// 活动中心：每日充值与消费奖励
/// </summary>
public class ActivityUI_ExpenseAndRechargeControl : MonoBehaviour
{
    public void Init(bool reposition)
    {
    }
}
