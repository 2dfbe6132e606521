/*
 * Page component of the exclusive gift package in the activity center.
 */
using UnityEngine;

/// <summary>
/// 活动中心：专属礼包
/// </summary>
public class ActivityUI_ProprietaryControl : MonoBehaviour
{
    public void InitActivityInfo()
    {
    }
}
