using UnityEngine;

/// <summary>
/// 活动中心：消费送勋章
/// </summary>
public class ActivityUI_MedalUseMoney : MonoBehaviour
{
    public void InitMedalUseMoney()
    {
    }
}
