/*
 * Drives the sign-in progress bar. Start indexes the serialized key points by their DayID and
 * routes each point's click to OnClickDay. Refresh sets the slider from CurDay, gives each
 * KeyPointInfo in DaysInfo to the key point for its day and refreshes it, then shows the thumb
 * arrow only when CurDay has no key point. A key point click is forwarded to OnClickDayBox with
 * that point's info. Refresh depends on Start having built the dictionary and on DaysInfo having
 * been set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 签到 - 进度
/// </summary>
public class SigninUI_progress : MonoBehaviour
{
    [SerializeField]
    private UISlider mSlider = null;
    [SerializeField]
    private GameObject mThumb = null;
    [SerializeField]
    private UILabel mThumb_des = null;
    [SerializeField]
    private SigninUI_progressKeyPoint[] keyPoints = null;
    /// <summary>
    /// Lookup from day to key point component, built once in Start. If two key points share a
    /// DayID, only the first one in the array is kept.
    /// </summary>
    private Dictionary<ESignInDay, SigninUI_progressKeyPoint> mDayComs = null;

    /// <summary>
    /// 当前签到日
    /// </summary>
    public ESignInDay CurDay { get; set; }

    /// <summary>
    /// key points 的自定义数据
    /// </summary>
    public List<KeyPointInfo> DaysInfo { get; set; }

    /// <summary>
    /// 收到了单击某个 节点时的回调(参数 节点) 供外部获取改点的数据
    /// </summary>
    public Action<KeyPointInfo> OnClickDayBox { get; set; }

    void Start()
    {
        mDayComs = new Dictionary<ESignInDay, SigninUI_progressKeyPoint>();

        for (int i = 0; i < keyPoints.Length; i++)
        {
            SigninUI_progressKeyPoint point = keyPoints[i];
            //收到回调
            point.KeyPointCallback = OnClickDay;
            //存储
            if (!mDayComs.ContainsKey(point.DayID))
                mDayComs.Add(point.DayID, point);
        }
    }

    /// <summary>
    /// 刷新当前进度
    /// </summary>
    public void Refresh()
    {
        // The fill is the byte value of CurDay divided by 7. For example, a CurDay whose byte
        // value is 3 gives 3/7, about 0.43.
        mSlider.sliderValue = (float)((byte)CurDay) / 7.0f;

        for (int i = 0; i < DaysInfo.Count; i++)
        {
            KeyPointInfo info = DaysInfo[i];

            // An info whose day has no key point on the bar is skipped.
            if (mDayComs.ContainsKey(info.dayID))
            {
                mDayComs[info.dayID].DayRewardInfo = info;
                mDayComs[info.dayID].Refresh();
            }
        }

        //进度箭头
        mThumb.SetActive(!mDayComs.ContainsKey(CurDay));

        // The thumb label is only rewritten while the thumb is shown, which happens when the
        // current day falls between key points.
        if (mThumb.activeSelf)
        {
            mThumb_des.text = PrideLor.Client.Common.CommonDef.GetDayStr( (byte)CurDay,true, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Day"));
        }
    }

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="point">日点</param>
    private void OnClickDay(SigninUI_progressKeyPoint point)
    {
        if (null != OnClickDayBox)
        {
            // Passes the point's DayRewardInfo, which is still null if Refresh has not assigned
            // one to that point.
            OnClickDayBox(point.DayRewardInfo);
        }
    }
}
