/*
 * Runs the interaction tab of the star show sign-up screen. FillData loads the sorted action list
 * for the current interaction type, rebuilds the paged list and asks the controller to show the
 * stage; the stage's finish coroutine loads each action's animation. Items call back here to
 * select or cancel actions and to record, play or delete a voice per action, all stored through
 * StarShowSignInfoData under InteractionType. Recording runs through message callbacks registered
 * in Start, and VoiceID fixes the target action before the tape view opens. Playback pauses
 * background music, and Update clears the playing state once the voice length has elapsed.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.StarShow;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 互动Ui层
/// </summary>
public class StarShowSignUI_Interaction : AStarShowBaseUI
{
    /// <summary>
    /// Key under which all action and voice data is read and written; set by InitUIView.
    /// </summary>
    private EStarShowInteractionType InteractionType = EStarShowInteractionType.None;
    [SerializeField]
    private InteractionVoice m_TapeView;        //录音界面
    [SerializeField]
    private StarShowActionExchangeUI mActionExchangeUI;     //互动详情
    [SerializeField]
    private StarShowSignUI_IdolList mOverLapList;        //互动列表
    private StarShowSignUICtrl mStarShowSignUICtrl;
    /// <summary>
    /// Latest recording length as a string; set by OnCaptureSec and parsed when recording ends.
    /// </summary>
    private string m_VoiceSec = string.Empty;
    /// <summary>
    /// Action the next recording is saved under; set by VoiceID.
    /// </summary>
    private byte m_ActionID;
    private List<CStarShowActionInfo> mCStarShowActionList;
    /// <summary>
    /// Voice currently tracked as playing; null means none, and PlayActionVoice uses it to toggle.
    /// </summary>
    private VoicePlayInfo mVoicePlayInfo;
    /// <summary>
    /// Seconds left for the tracked voice, counted down in Update.
    /// </summary>
    private float mVoicePlayTime;

    public override List<object> DataList()
    {
        return PraseData(mCStarShowActionList);
    }
    void Start()
    {
        // Registration happens in Start, so recording and playback messages reach this view only
        // after it has started.
        PCommonLogic.RegisterMessageCallback(OnCaptureUrl);      //录音结束
        PCommonLogic.RegisterMessageCallback(OnCaptureSec);      //录音时间长度监听
        PCommonLogic.RegisterMessageCallback(OnPlayVoiceEnd);    //播放结束
        PCommonLogic.RegisterMessageCallback(OnRecordEnd);       //录音自动结束
    }

    void Update()
    {
        if (mVoicePlayInfo != null)
        {
            // Counts down the voice length so the play state clears even if no end message
            // arrives; a 5-second voice clears about 5 seconds after PauseMusic set the timer.
            mVoicePlayTime -= Time.deltaTime;
            if (mVoicePlayTime <= 0)
            {
                ResetVoicePlayInfo();
            }
        }
    }
    public override bool IsShowSearchBtn
    {
        get
        {
            return false;
        }
    }
    public override AStarShowBaseUI InitUIView(object extreData)
    {
        // extreData must be a list holding the controller first and the interaction type boxed as
        // a byte second; any other boxed type makes the unboxing cast throw.
        List<object> args = (List<object>)extreData;
        mStarShowSignUICtrl = (StarShowSignUICtrl)args[0];
        InteractionType = (EStarShowInteractionType)(byte)args[1];
        this.gameObject.SetActive(true);
        return this;
    }

    public override void FillData(object data)
    {
        // The data argument is ignored; the list is reloaded on each call so DataList reflects the
        // current sorting.
        mCStarShowActionList = StarShowSignInfoData.GetSortedActionList(InteractionType);

        mOverLapList.ReinitList(2);
        ShowPlayer();
    }
    /// <summary>
    /// 加载舞台信息
    /// </summary>
    private void ShowPlayer()
    {
        mStarShowSignUICtrl.ShowInteractionPlayer(StarShowSignInfoData.GetSignInfo(),OnInteractionPlayerShowFinish);
    }

    private IEnumerator OnInteractionPlayerShowFinish()
    {
        List<string> clipNameList = new List<string>();
        for (int i = 0; i < mCStarShowActionList.Count; i++)
        {
            clipNameList.Add(mCStarShowActionList[i].ActionAnimationName);
        }
        // Drains the loader, yielding one frame per step it takes.
        var itor = LoadAni(clipNameList);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 界面隐藏
    /// </summary>
    public override void HideUIView()
    {
        // The selection is sent before the local recording and playback state is cleared.
        StarShowSignInfoData.SendSelectActionsReq();

        m_ActionID = 0;
        m_VoiceSec = string.Empty;
        mVoicePlayInfo = null;
        StopVoice();

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshUIView()
    {
        mOverLapList.RefreshData();
    }

    /// <summary>
    /// 取消互动行为的选择
    /// </summary>
    public void CancelActionSelect(byte actionID)
    {
        StarShowSignInfoData.CanceActionData(InteractionType, actionID);
    }

    /// <summary>
    /// 删除该行为ID下的时间
    /// </summary>
    public void DeleteActionVoice(byte actionID)
    {
        StarShowSignInfoData.DeleteActionData(InteractionType, actionID);
    }

    /// <summary>
    /// 删除当前该行为ID下的时间
    /// </summary>
    public void DeleteActionVoice()
    {
        DeleteActionVoice(m_ActionID);
        RefreshUIView();
    }

    /// <summary>
    /// 选择某个行为
    /// </summary>
    public bool SelectAction(byte actionID)
    {
        bool bCanAdd = StarShowSignInfoData.IsCanAddActionToActionData(InteractionType, actionID);
        if (bCanAdd)
        {
            StarShowActionInfo mStarShowActionInfo = new StarShowActionInfo();
            mStarShowActionInfo.m_nActionID = actionID;
            StarShowSignInfoData.AddUpdateActionData(InteractionType, mStarShowActionInfo);
            return true;
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("StarShowCancelActionTips_Txt"));
            return false;
        }
    }

    /// <summary>
    /// 添加或更新该行为下的声音
    /// </summary>
    public void AddActionVoice(StarShowActionInfo actionInfo)
    {
        StarShowSignInfoData.AddUpdateActionData(InteractionType, actionInfo);
    }

    /// <summary>
    /// 判断该行为下是否有声音
    /// </summary>
    public bool IsHaveVoice(byte actionID)
    {
        return StarShowSignInfoData.GetVoiceAction(InteractionType, actionID) != null;
    }

    /// <summary>
    /// 获取该行为下声音的长度
    /// </summary>
    public string VoiceLength(byte actionID)
    {
        // Example: a stored duration of 7 gives "7 S"; no voice gives an empty string.
        return IsHaveVoice(actionID) ? StarShowSignInfoData.GetVoiceAction(InteractionType, actionID).m_nDuration + " S" : string.Empty;
    }

    /// <summary>
    /// 将当前选择的actionID存储 方便确定录音保存时加入该actionID
    /// </summary>
    public void VoiceID(byte actionID)
    {
        m_ActionID = actionID;
    }

    /// <summary>
    /// 播放当前actionID下的声音
    /// </summary>
    public void PlayActionVoice(byte actionID)
    {
        var starShowActionInfo = StarShowSignInfoData.GetVoiceAction(InteractionType, actionID);
        if (starShowActionInfo != null)
        {
            //播放录音文件
            mStarShowSignUICtrl.PlayVoice(starShowActionInfo.m_strVoiceID);
            var mInfo = new VoicePlayInfo(starShowActionInfo.m_strVoiceID, starShowActionInfo.m_nDuration);
            // Works as a toggle. With nothing playing, the voice starts being tracked and music
            // pauses. Pressing the same voice again drops tracking and resumes music. A different
            // voice replaces the tracked one and restarts the timer.
            if (mVoicePlayInfo == null)
            {
                mVoicePlayInfo = mInfo;
                mVoicePlayInfo.IsAutoEnd = true;
                PauseMusic();
            }
            else if (mVoicePlayInfo.VoiceUrl.Equals(mInfo.VoiceUrl))
            {
                mVoicePlayInfo.IsAutoEnd = false;
                mVoicePlayInfo = null;
                MediaPlayerMgr.Resume();
            }
            else
            {
                mVoicePlayInfo = mInfo;
                mVoicePlayInfo.IsAutoEnd = true;
                PauseMusic();
            }
        }
        else
        {
            Debug.LogError("StarShowAction is null, actionID=" + actionID);
        }
    }

    /// <summary>
    /// 播放当前选择行为下的声音，并回传录音时长
    /// </summary>
    public void PlayActionVoice(Callback<string> cb)
    {

        // The callback receives m_VoiceSec, the last recorded length, not the stored duration of
        // the voice being played.
        PlayActionVoice(m_ActionID);
        if (cb != null)
        {
            cb(m_VoiceSec);
        }
    }

    /// <summary>
    /// 关闭录音界面，同时刷新当前list
    /// </summary>
    public void CloseTapView()
    {
        mOverLapList.RefreshData();
    }

    private IEnumerator LoadAni(List<string> clipNameList)
    {
        IEnumerator itor = mStarShowSignUICtrl.LoadAni(clipNameList);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 播放animation 如果没有
    /// </summary>
    public void PlayAni(CStarShowActionInfo actionInfo)
    {
        mStarShowSignUICtrl.PlayAni(actionInfo);
    }

    /// <summary>
    /// 进入交流界面
    /// </summary>
    public void OpenTapeUI()
    {
        m_TapeView.InitUIView(this);
    }

    /// <summary>
    /// 停止播放录音
    /// </summary>
    public void StopVoice()
    {
        mStarShowSignUICtrl.StopVoice();
        mVoicePlayInfo = null;
    }

    /// <summary>
    /// 进入解锁详细界面
    /// </summary>
    public void OpenExchangeUI(CStarShowActionInfo starShowActionInfo)
    {
        mActionExchangeUI.gameObject.SetActive(true);
        mActionExchangeUI.InitExchangeDetial(starShowActionInfo);
    }

    #region 录音
    /// <summary>
    /// 录音结束后的回调
    /// </summary>
    void OnCaptureUrl(string voice_url)
    {
        MediaPlayerMgr.Resume();
        int voice_sec = 0;
        // A missing or unparsable length leaves voice_sec at 0, which takes the too-short branch.
        int.TryParse(m_VoiceSec, out voice_sec);

        if (voice_sec <= 0)
        {
            string tips = SystemTips.GetTipsContent("Chat_TooShortVoice");//"对不起，语音太短了";提示文
            PCommonLogic.ShowToast(tips);
        }
        else
        {
            // Saved under m_ActionID, so VoiceID must already have been called for the intended
            // action.
            SendVoiceMsg(voice_url, (byte)voice_sec);
        }
        // The tape view is told the length in both branches, including 0.
        m_TapeView.OnListenerVoiceReturn(voice_sec);
    }

    /// <summary>
    /// 发送语音
    /// </summary>
    private void SendVoiceMsg(string voiceUrl, byte voiceSecond)
    {
        StarShowActionInfo actionInfo = new StarShowActionInfo();
        actionInfo.m_nActionID = m_ActionID;
        actionInfo.m_strVoiceID = voiceUrl;
        actionInfo.m_nDuration = voiceSecond;

        AddActionVoice(actionInfo);
    }

    void OnCaptureSec(string voice_sec)
    {
        m_VoiceSec = voice_sec;
    }
    #endregion

    #region 播放语音结束
    /// <summary>
    /// 播放语音结束后的回调
    /// </summary>
    void OnPlayVoiceEnd(string s)
    {
        MediaPlayerMgr.Resume();
        // The end tip shows only for a voice still flagged as auto-ending; a voice stopped by
        // pressing it again is already untracked.
        if (mVoicePlayInfo != null && mVoicePlayInfo.IsAutoEnd)
        {
            string tips = SystemTips.GetTipsContent("Chat_PlayVoiceEnd");
            PCommonLogic.ShowToast(tips);
        }
        ResetVoicePlayInfo();
    }
    #endregion

    #region 录音自动结束回调
    private void OnRecordEnd(string maxRecordTime)
    {
        m_TapeView.OnRecordAutoEnd(maxRecordTime);
    }

    #endregion
    //关闭
    private void OnClickClose()
    {
        /////////////////
        //此处特殊操作是为了，将此参数置空
        /////////////////
        mCStarShowActionList = null;
        // The cached action list was cleared just above, so FillData has to reload it before
        // DataList is used again.
        mStarShowSignUICtrl.CloseCurrentWindow();
    }

    private void PauseMusic()
    {
        // The timer starts at the voice's length in seconds and is read by Update.
        mVoicePlayTime = mVoicePlayInfo.VoiceSecond;
        MediaPlayerMgr.Pause();
    }

    private void ResetVoicePlayInfo()
    {
        // Clears tracking and tells the tape view, if assigned, that playback ended.
        mVoicePlayInfo = null;
        if (m_TapeView != null)
        {
            m_TapeView.OnListenerVoicePlayEndReturn();
        }
    }
}
