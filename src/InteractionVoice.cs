/*
 * Drives a press-and-hold voice recorder panel. Pressing the record button starts a one-second
 * wait, after which recording begins through a Java object, and a fill bar and an elapsed label
 * track the hold for up to six seconds. Releasing, or reaching six seconds, either cancels a
 * too-short recording or stops it through UploadRecord. It then waits up to 1.5 s for
 * OnListenerVoiceReturn before showing a server-busy tip. mVoiceState, advanced by Update and the
 * press handler, decides which Java call runs, and playback is requested through
 * StarShowSignUI_Interaction and counted down each frame against the recorded length.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MediaPlayer;

public class InteractionVoice : MonoBehaviour
{
    private const string mVoiceDefaultStr = "00:00/00:00";
    /// <summary>
    /// Hard limit in seconds: once GetPressedTime reaches it, Update ends the recording as if the
    /// finger were lifted. It is also the full-bar length that SpriteAdd uses.
    /// </summary>
    private const float mOvertime = 6f;
    private const float m_WaitStartRecordTime = 1f; // 等待创建声音的时间 防止UI显示抖动
    /// <summary>
    /// Minimum recording length in seconds that CanRecord accepts; for example, a 0.8 s hold is
    /// cancelled with the too-short toast.
    /// </summary>
    private const float m_LimitNeedTime = 1f;
    [SerializeField]
    private GameObject mTapeBtn;
    [SerializeField]
    private GameObject mDeleteBtn;
    [SerializeField]
    private UILabel mRemainingTimeLabel;
    [SerializeField]
    private UISprite mFillSprite;
    [SerializeField]
    private UISprite mPlaySprite;
    [SerializeField]
    private UIStretch mSliderForegroundStretch;
    [SerializeField]
    private Transform mBaseDependTrans;

    private StarShowSignUI_Interaction mInteractionCtrl;
    /// <summary>
    /// CreateVoice while waiting out m_WaitStartRecordTime, UploadVoice while the Java recorder
    /// runs, CancelVoice only briefly before the matching call, and None otherwise.
    /// </summary>
    private VoiceState mVoiceState;
    private float m_PressTime;
    /// <summary>
    /// Touch that began the current hold, or -1 when there is none; on Android and iOS a release
    /// from any other touch is ignored.
    /// </summary>
    private int m_CurTouchId = -1;
    private bool mIsTaping = true; // 当前动作是否可录音
    /// <summary>
    /// Seconds left before the server-busy tip; reset to 1.5 on each accepted release.
    /// </summary>
    private float mShowBusyTime = 1.5f;

    private enum VoiceState : byte
    {
        None = 0,
        CreateVoice = 1,
        CancelVoice = 2,
        UploadVoice = 3,
    }

    /// <summary>
    /// Setting it also swaps the buttons: true shows the record button, and false, meaning a saved
    /// voice exists, shows the delete button.
    /// </summary>
    private bool IsTaping
    {
        get
        { return mIsTaping; }
        set
        {
            mIsTaping = value;
            mTapeBtn.SetActive(value);
            mDeleteBtn.SetActive(!value);
        }
    }

    private bool mIsPlaying = false; // 当前动作是否在播放
    /// <summary>
    /// Setting it swaps the play button between its two sprites; Update counts playback down only
    /// while it is true.
    /// </summary>
    private bool IsPlaying
    {
        get
        { return mIsPlaying; }
        set
        {
            mIsPlaying = value;
            if (mIsPlaying)
            {
                mPlaySprite.spriteName = "mxxc_hd_zt";
            }
            else
            {
                mPlaySprite.spriteName = "mxxc_hd_bofang";
            }
        }
    }

    /// <summary>
    /// Set by OnRecordAutoEnd so that UploadRecord and CancleRecord skip their Java calls; cleared
    /// on each new press.
    /// </summary>
    private bool m_bHasAutoEnd = false;
    /// <summary>
    /// Accumulated with scaled Time.deltaTime since the press, while the recording length itself
    /// uses unscaled realtimeSinceStartup through m_PressTime.
    /// </summary>
    private float m_HasStartTime = 0.0f;
    /// <summary>
    /// Recorded length captured at release and used as the playback total.
    /// </summary>
    private float mVoiceSecond = 0.0f;
    private float mPlayingVoiceSecond = 0.0f;
    /// <summary>
    /// True between an accepted release and OnListenerVoiceReturn; while it is set, mShowBusyTime
    /// counts down.
    /// </summary>
    private bool mIsShowTips = false;

    #region Unity_MONO_LifeCircle
    void Start()
    {
        UIEventListener.Get(mTapeBtn).onPress += OnPressVoiceRecord;
        mVoiceState = VoiceState.None;
    }

    void Update()
    {
        if (mVoiceState == VoiceState.CreateVoice)
        {
            m_HasStartTime += Time.deltaTime;
            // The Java recorder starts only after the one-second wait, so a shorter tap never
            // calls it.
            if (m_HasStartTime >= m_WaitStartRecordTime)
            {
                OnChangeVoiceState(VoiceState.CreateVoice);
                mVoiceState = VoiceState.UploadVoice;
            }
        }

        if (mVoiceState == VoiceState.UploadVoice)
        {
            // At six seconds the saved touch id is restored so the release branch's touch check
            // passes, and go is passed as null so the maximum-length tip is shown.
            if (IsOvertime())
            {
                UICamera.currentTouchID = m_CurTouchId;
                OnPressVoiceRecord(null, false);
            }
            else
            {
                SpriteAdd(GetPressedTime());
                UpdateRemainTimeLabel(GetPressedTime(), mOvertime);
            }
        }

        if (IsPlaying)
        {
            mPlayingVoiceSecond -= Time.deltaTime;
            if (mPlayingVoiceSecond >= 0)
            {
                // Playback reuses the six-second bar scale, so 2 s into a 4 s voice fills a third
                // of the bar and reads "2.0 S/4.0 S".
                SpriteAdd(mVoiceSecond - mPlayingVoiceSecond);
                UpdateRemainTimeLabel((mVoiceSecond - mPlayingVoiceSecond), mVoiceSecond);
            }
            else
            {
                IsPlaying = false;
            }
        }

        if (mIsShowTips)
        {
            mShowBusyTime -= Time.deltaTime;
            // No result arrived within 1.5 s, so the view resets and background music resumes.
            if (mShowBusyTime <= 0)
            {
                ShowTips(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShowRecond_ServerBusy"));
                mIsShowTips = false;
                SetDefaultView();
                PrideLor.Client.Logic.MediaPlayer.MediaPlayerMgr.Resume();
            }
        }
    }
    #endregion

    public void InitUIView(StarShowSignUI_Interaction interaction)
    {
        gameObject.SetActive(true);
        mInteractionCtrl = interaction;
        mIsShowTips = false;
        // 执行默认
        SetDefaultView();
        SetSliderState();
    }

    private void OnHideUIView()
    {
        // Closing mid-recording cancels through CancleRecord; during the initial wait nothing has
        // started, so only the state is cleared.
        if (mVoiceState == VoiceState.UploadVoice)
        {
            mVoiceState = VoiceState.CancelVoice;
            OnChangeVoiceState(mVoiceState);
        }
        mVoiceState = VoiceState.None;
        gameObject.SetActive(false);
    }

    private void SpriteAdd(float elapseTime)
    {
        // Bar length is the elapsed share of six seconds times the base width; for example, 3 s
        // with a base x-scale of 300 gives 150.
        SetFillSprite(elapseTime / mOvertime * mBaseDependTrans.localScale.x);
    }

    private void UpdateRemainTimeLabel(float elapseTime, float totalTime)
    {
        // F1 keeps one decimal, so 2.345 and 6 read "2.3 S/6.0 S".
        mRemainingTimeLabel.text = elapseTime.ToString("F1") + " S/" + totalTime.ToString("F1") + " S";
    }

    private void SetFillSprite(float value_x)
    {
        Vector3 scale = mFillSprite.transform.localScale;
        scale.x = value_x;
        // The width never drops below 0.01, so SetFillSprite(0) leaves a sliver rather than a zero
        // scale.
        if (scale.x < 0.01f)
        {
            scale.x = 0.01f;
        }
        mFillSprite.transform.localScale = scale;
    }

    // 默认 执行
    private void SetDefaultView()
    {
        IsTaping = true;
        IsPlaying = false;
        mRemainingTimeLabel.text = mVoiceDefaultStr;
        SetFillSprite(0);
    }

    private void SetSliderState()
    {
        // Runs only while the stretch is active. The stretch is disabled so it stops resizing the
        // fill, the fill is pivoted left, and it is placed at minus half the base width, so
        // growing its x-scale extends the bar rightward from the base's left edge.
        if (mSliderForegroundStretch.isActiveAndEnabled)
        {
            mSliderForegroundStretch.enabled = false;
            if (mFillSprite != null)
            {
                mFillSprite.pivot = UIWidget.Pivot.Left;
            }

            Vector3 tempPos = mBaseDependTrans.localPosition;
            tempPos.x = 0f;
            tempPos.x -= mBaseDependTrans.localScale.x * 0.5f;
            mFillSprite.transform.localPosition = tempPos;
        }
    }

    private void OnChangeVoiceState(VoiceState state)
    {
        switch (state)
        {
            case VoiceState.CreateVoice:
                CreatRecord();
                break;
            case VoiceState.CancelVoice:
                CancleRecord();
                break;
            case VoiceState.UploadVoice:
                UploadRecord();
                break;
            default: break;
        }
    }

    public void OnRecordAutoEnd(string maxRecordTime)
    {
        m_bHasAutoEnd = true;
        long tempTime = 60000;
        long.TryParse(maxRecordTime, out tempTime);
        // Integer division by 1000 drops the fraction, so "90500" shows 90.
        tempTime = tempTime / 1000;
        int recordTime = (int) tempTime;
        string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Chat_LongVoice", new string[] { string.Empty, recordTime.ToString() });
        PCommonLogic.ShowToast(tips);
    }

    public void OnListenerVoiceReturn(int voice_second)
    {
        mIsShowTips = false;
        // A positive length means the voice was kept, so the delete button replaces the record
        // button; zero or less restores the default view.
        if (voice_second > 0)
        {
            IsTaping = false;
            ShowTips(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShowRecond_HasSave"));
        }
        else
        {
            SetDefaultView();
        }
    }

    public void OnListenerVoicePlayEndReturn()
    {
        IsPlaying = false;
    }

    #region Button_Sign
    private void OnPressVoiceRecord(GameObject go, bool isPress)
    {
        RuntimePlatform platForm = Application.platform;
        if (isPress)
        {
            // On mobile, a press that arrives while more than one finger is down is ignored.
            if (platForm == RuntimePlatform.Android || platForm == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount > 1)
                {
                    return;
                }
            }
            m_CurTouchId = UICamera.currentTouchID;
            m_bHasAutoEnd = false;
            mVoiceState = VoiceState.CreateVoice;
            m_HasStartTime = 0.0f;
            IsTaping = true;
        }
        else
        {
            if (platForm == RuntimePlatform.Android || platForm == RuntimePlatform.IPhonePlayer)
            {
                if (m_CurTouchId == -1)
                {
                    return;
                }
                else if (m_CurTouchId != UICamera.currentTouchID)
                {
                    return;
                }
            }
            m_CurTouchId = -1;
            // Releases within the first second skip straight to the reset below without any Java
            // call.
            if (m_HasStartTime >= m_WaitStartRecordTime)
            {
                if (mVoiceState == VoiceState.UploadVoice)
                {
                    if (!CanRecord())
                    {
                        mVoiceState = VoiceState.CancelVoice;
                        ShowToast();
                        // 重置默认 防止重复操作
                        SetDefaultView();
                    }
                    else
                    {
                        string tips = string.Empty;
                        // go is null only for the six-second timeout raised from Update.
                        if (go == null)
                        {
                            tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShowRecond_IsMax");
                            ShowTips(tips);
                        }
                        mShowBusyTime = 1.5f;
                        mIsShowTips = true;
                        mVoiceSecond = GetPressedTime();
                    }
                }
                // Runs CancleRecord or UploadRecord, whichever the state chosen above names.
                OnChangeVoiceState(mVoiceState);
            }

            mVoiceState = VoiceState.None;
        }
    }

    /// <summary>
    /// Pauses background music, stamps the start time used by GetPressedTime, and calls startTa on
    /// a newly created Java object that is disposed right after.
    /// </summary>
    private void CreatRecord()
    {
        // 暂停背景音乐
        MediaPlayerMgr.Pause();
        m_PressTime = Time.realtimeSinceStartup;
        using (AndroidJavaObject ui = new AndroidJavaObject("ddianlegotyea.Ddianlegotyea"))
        {
            ui.Call("startTa");
        }
    }

    private void UploadRecord()
    {
        if (m_bHasAutoEnd)
        {
            return;
        }
        using (AndroidJavaObject ui = new AndroidJavaObject("ddianlegotyea.Ddianlegotyea"))
        {
            ui.Call("stopTo");
        }
    }

    private void CancleRecord()
    {
        //恢复游戏内容
        MediaPlayerMgr.Resume();
        // Music has already resumed even when the Java cancel is skipped for an auto-ended
        // recording.
        if (m_bHasAutoEnd)
        {
            return;
        }
        using (AndroidJavaObject ui = new AndroidJavaObject("ddianlegotyea.Ddianlegotyea"))
        {
            ui.Call("quxiaoLuYin");
        }
    }
    #endregion

    #region Call_Function
    private void ShowToast()
    {
        string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Chat_TooShortVoice");
        PCommonLogic.ShowToast(tips);
    }

    private bool CanRecord()
    {
        if (GetPressedTime() >= m_LimitNeedTime)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region button_call_back
    private void OnClickCloseBtn()
    {
        if (mInteractionCtrl != null)
        {
            mInteractionCtrl.CloseTapView();
        }
        OnHideUIView();
    }

    private void OnClickDeleteBtn(GameObject go)
    {
        // Deleting is allowed only when a saved voice exists and is not playing.
        if (!IsTaping && !IsPlaying)
        {
            mInteractionCtrl.DeleteActionVoice();
            SetDefaultView();
        }
    }

    private void OnClickPlayVoice()
    {
        if (mInteractionCtrl != null)
        {
            // With a saved voice this toggles playback: starting passes GetVoiceSecond as the
            // callback, and stopping passes null.
            if (!mIsTaping)
            {
                if (!IsPlaying)
                {
                    mInteractionCtrl.PlayActionVoice(GetVoiceSecond);
                }
                else
                {
                    IsPlaying = false;
                    mInteractionCtrl.PlayActionVoice(null);
                }    
            }
        }
    }
    #endregion

    #region Inner_Function
    private bool IsOvertime()
    {
        return GetPressedTime() >= mOvertime;
    }

    private float GetPressedTime()
    {
        return Time.realtimeSinceStartup - m_PressTime;
    }

    private void ShowTips(string tips)
    {
        PrideLor.Client.Logic.Prefab.DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);
    }

    private void GetVoiceSecond(string voice_second)
    {
        // An empty value leaves playback off, and int.Parse throws on any non-empty value that is
        // not an integer.
        if (!string.IsNullOrEmpty(voice_second))
        {
            mPlayingVoiceSecond = int.Parse(voice_second);
            IsPlaying = true;
        }
    }
    #endregion
}
