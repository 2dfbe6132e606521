/*
 * Shows a countdown message in a themed-room switch window and resizes its background to fit the
 * text. OnShowWnd takes the tip text and the number of seconds from the window's
 * ThemeRoomSwitchParam and draws the first message. Update then redraws once per elapsed second
 * until the time runs out.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

public class UI_ThemeRoomSwitchCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_LblCountDown;
    [SerializeField]
    private UnityEngine.Transform[] m_TransBgArr;
    [SerializeField]
    private Vector3 m_OriBgScale = Vector3.one;

    private ThemeRoomSwitchParam mParam;

    /// <summary>
    /// Seconds gathered since the last redraw; it is reset to zero on each redraw.
    /// </summary>
    private float mCountdownTime = 0f;
    /// <summary>
    /// Whole seconds left, lowered by one per tick.
    /// </summary>
    private float mTotalTime = 0f;
    private bool mStartCountDown = false;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_themeroomswitch;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        mParam = wndData.ExData as ThemeRoomSwitchParam;

        if (mParam != null)
        {
            // With no param the countdown never starts, and mTotalTime keeps its previous value.
            mTotalTime = mParam.CountdownTime;

            ShowToast();
        }
        
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        mParam = null;

        base.OnHideWnd();
    }

    private void Update()
    {
        if (mStartCountDown)
        {
            if (mTotalTime > 0)
            {
                mCountdownTime += Time.deltaTime;

                // Any overshoot past one second is dropped, because ShowToast resets the
                // accumulator to zero instead of subtracting 1.
                if (mCountdownTime >= 1f)
                {
                    // When this reaches 0, GetCdTime returns an empty string, so the last message
                    // is the tip text alone. Counting then stops on the next frame.
                    mTotalTime -= 1;
                    ShowToast();
                }
            }
            else
            {
                mStartCountDown = false;
            }
        }
    }

    private void ShowToast()
    {
        string strMsg = mParam.Tips + " " + GetCdTime(mTotalTime);

        ShowTips(strMsg);

        mStartCountDown = true;
        mCountdownTime = 0f;
    }

    private void ShowTips(string tips)
    {
        if (m_LblCountDown != null)
        {
            m_LblCountDown.text = tips;

            // Vector2.Scale gives a Vector2, so z is 0 before adding m_OriBgScale. For example,
            // size (4,1) with scale (20,20,1) gives (80,20,0), plus (1,1,1) gives (81,21,1).
            Vector3 vScale = Vector2.Scale(m_LblCountDown.relativeSize, m_LblCountDown.cachedTransform.localScale);

            vScale += m_OriBgScale;

            if (m_TransBgArr != null)
            {
                Transform trans_bg = null;
                for (int i = 0; i < m_TransBgArr.Length; i++)
                {
                    if (m_TransBgArr[i] != null)
                    {
                        trans_bg = m_TransBgArr[i];

                        if (trans_bg != null)
                        {
                            trans_bg.localScale = vScale;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("UI_ThemeRoomSwitchCtrl.ShowTips m_LblCountDown can not be null");
        }
    }

    private string GetCdTime(float times)
    {
        string timeString = string.Empty;

        if (times > 0)
        {
            GameTime game_time = new GameTime(times);
            // Both parts are zero-padded to two digits.
            timeString = game_time.Minute.ToString("D2") + ":" + game_time.Second.ToString("D2");
        }

        return timeString;
    }
}
