using UnityEngine;

/// <summary>
/// 活动中心：红包活动
/// </summary>
public class ActivityUI_RedEnvelopeControl : MonoBehaviour
{
    public void InitRedEnvelope()
    {
    }
}
