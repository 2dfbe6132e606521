/*
 * One day marker on the sign-in bar. Refresh hides the marker when it has no DayRewardInfo.
 * Otherwise it sets the foregrounds from isActive, swaps the claimed and unclaimed icons from
 * hasGetReward, shows the effect only for an active, unclaimed day, and writes the day label. A
 * click reaches KeyPointCallback only when info exists and the reward has not been taken.
 */
using UnityEngine;
using System;

/// <summary>
/// 签到 - 进度节点
/// </summary>
public class SigninUI_progressKeyPoint : MonoBehaviour 
{
    [SerializeField]
    private UILabel mDay = null;
    [SerializeField]
    private UISprite mIconInactive = null;
    [SerializeField]
    private UISprite mIconActive = null;
    //点亮时的前景
    [SerializeField]
    private GameObject[] mGoForeground = null;
    //该节点是 第几日
    [SerializeField]
    private ESignInDay mDayID;
    [SerializeField]
    private GameObject mEffect = null;

    /// <summary>
    /// 节点代表第几天
    /// </summary>
    public ESignInDay DayID { get { return mDayID; } }

    /// <summary>
    /// 节点信息
    /// </summary>
    public KeyPointInfo DayRewardInfo { get; set; }

    /// <summary>
    /// 收到了点击该节点 时的回调
    /// </summary>
    public Action<SigninUI_progressKeyPoint> KeyPointCallback { get; set; }

    public void Refresh()
    {
        // The active state doubles as the null guard: the line below returns early, so nothing
        // after it touches a null DayRewardInfo.
        gameObject.SetActive(null != DayRewardInfo);

        if (!gameObject.activeSelf)
            return;

        for (int i = 0; i < mGoForeground.Length; i++)
        {
            mGoForeground[i].SetActive(DayRewardInfo.isActive);
        }

        mIconActive.gameObject.SetActive( DayRewardInfo.hasGetReward );
        mIconInactive.gameObject.SetActive( !DayRewardInfo.hasGetReward );

        // The effect object is optional, so a marker without one still refreshes.
        if( null != mEffect )
        {
            // Glows only on a day that is active and not yet claimed.
            mEffect.SetActive( !DayRewardInfo.hasGetReward && DayRewardInfo.isActive );
        }

        mDay.text = PrideLor.Client.Common.CommonDef.GetDayStr( (byte)DayRewardInfo.dayID,false, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Day"));
    }

    /// <summary>
    /// 点击节点的处理
    /// </summary>
    private void Onclickbtn()
    {
        // Clicks on a marker with no info, or on a day already claimed, are ignored.
        if (null != DayRewardInfo)
        {
            if (!DayRewardInfo.hasGetReward)
            {
                if (null != this.KeyPointCallback)
                {
                    KeyPointCallback(this);
                }
            }
        }
    }
}
