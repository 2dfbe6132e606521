using UnityEngine;

/// <summary>
/// 活动中心：整点在线奖励
/// </summary>
public class ActivityUI_HourlyOnlineControl : MonoBehaviour
{
    public void InitHourlyOnline(bool reposition)
    {
    }
}
