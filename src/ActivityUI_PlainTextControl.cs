using UnityEngine;

/// <summary>
/// 活动中心：纯文本活动说明
/// </summary>
public class ActivityUI_PlainTextControl : MonoBehaviour
{
    public void InitItemReward()
    {
    }
}
