using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

/// <summary>
/// The engine of a dance match, the base of CRhythmMatch, RainbowMatch and CHeartBeatMatch. The
/// mode builds a timeline of events from its stage info when the match is prepared; the match clock
/// runs with the song, and each event, when its time comes, is sent by its function name to the
/// scripts of the match object and of the objects under it (the mode, its animation and sound).
/// </summary>
public abstract class CMatchBase : NetMonoBehaviour
{
    [SerializeField]
    protected CMatchMarkBoard m_MarkBoard;

    [SerializeField]
    private MatchTopInfoCtrl m_TopInfo;

    /// <summary>
    /// Shown from the end of the dance until the server's result comes.
    /// </summary>
    [SerializeField]
    private GameObject m_SettleDown;

    [SerializeField]
    private AudioClip m_WinClip;

    [SerializeField]
    private AudioClip m_LoseClip;

    protected bool m_bIsDancer;
    protected bool mMatchOpen;

    private UIFlag mUIFlag = UIFlag.none;
    private List<TimeLineElement> mEvents = new List<TimeLineElement>();
    private int mNextEvent;
    private AudioSource mMusic;
    private bool mIsStart;
    private float mTime;
    private float mDeltaTime;
    private bool mAdjustNextFrame;
    private int mShownSecond = -1;
    private float mShowResultDelayTime;

    public abstract CMatchStageInfo StageInfo { get; }

    public bool IsStart
    {
        get { return mIsStart; }
    }

    /// <summary>
    /// The match clock's step of this frame; 0 while the match is not running.
    /// </summary>
    public float DeltaTime
    {
        get { return mDeltaTime; }
    }

    protected AudioClip WinClip
    {
        get { return m_WinClip; }
    }

    protected AudioClip LoseClip
    {
        get { return m_LoseClip; }
    }

    void Awake()
    {
        OnAwake();
    }

    void Update()
    {
        mDeltaTime = mIsStart ? Time.deltaTime : 0f;
        OnUpdate();
    }

    public virtual void OnAwake()
    {
    }

    /// <summary>
    /// Advances the match clock and sends every event whose time has come, in time order.
    /// </summary>
    public virtual void OnUpdate()
    {
        if (!mIsStart)
        {
            return;
        }
        mTime += mDeltaTime;
        if (mAdjustNextFrame)
        {
            mAdjustNextFrame = false;
            AdjustTimeFromAudioSourceTime();
        }
        while (mIsStart && mNextEvent < mEvents.Count && mEvents[mNextEvent].m_Time <= mTime)
        {
            TimeLineElement tle = mEvents[mNextEvent];
            mNextEvent++;
            BroadcastMessage(tle.m_functionName, tle, SendMessageOptions.DontRequireReceiver);
        }
        ShowLeftTime();
    }

    /// <summary>
    /// Run by the match window as it opens, with the stage bytes it was shown with: reads the
    /// stage (none for a guide), loads the song, lets the scripts of the match object and its
    /// parts prepare (OnMatchPrepare, where the mode builds its timeline and the audition's
    /// animation its judge), then starts the song and the clock (OnMatchBegin). No lesson is
    /// written for the audition and rhythm guides: their window goes back to the world as the drum
    /// lesson's skip does, with the screen the guide was opened from.
    /// </summary>
    public IEnumerator InitMatch(UIFlag flag, byte[] stage)
    {
        if (flag == UIFlag.ui_guideaudition || flag == UIFlag.ui_guiderhythm)
        {
            BackToWorldData switchData = new BackToWorldData();
            switchData.m_SecondFlagToWorld = UIMgr.GetUIWnd(flag).ShowData as ISecondFlagToWorld;
            SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, switchData));
            yield break;
        }
        if (stage != null)
        {
            StageInfo.Load(stage);
        }
        mUIFlag = flag;
        mIsStart = false;
        mMatchOpen = false;
        mEvents.Clear();
        mNextEvent = 0;
        mTime = 0f;
        mShownSecond = -1;
        ShowSettleDown(false);

        m_bIsDancer = RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer;
        // The dancers take the stage style for the dance; the room's scene gives them the room's
        // style again as the room comes back.
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.CurrentStyle = PlayerStyleType.Stage;
            }
        }
        if (m_TopInfo != null)
        {
            m_TopInfo.Init(ShowGuide(), this);
            m_TopInfo.ShowSongName(RoomData.PlayMusciInfo != null ? RoomData.PlayMusciInfo.m_strMusicName : string.Empty);
            m_TopInfo.ShowSongBPM(RoomData.PlaySongBPM.ToString());
        }

        IEnumerator itor = RoomData.LoadPlayerMusic();
        while (itor.MoveNext())
        {
            yield return null;
        }
        LoadingMgr.RequestProgressMsg(100);

        BroadcastMessage("OnMatchPrepare", m_bIsDancer, SendMessageOptions.DontRequireReceiver);

        if (mMusic == null)
        {
            mMusic = gameObject.AddComponent<AudioSource>();
        }
        mMusic.clip = RoomData.PlaySongAC;
        mMusic.Play();
        mIsStart = true;
        BroadcastMessage("OnMatchBegin", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Run as the match window hides: the song stops and the timeline is dropped.
    /// </summary>
    public void OnHideMatch()
    {
        ClearMusic();
        mEvents.Clear();
        mNextEvent = 0;
    }

    /// <summary>
    /// Whether the match window shows the guide switch.
    /// </summary>
    public virtual bool ShowGuide()
    {
        return true;
    }

    /// <summary>
    /// The guide switch was turned; a mode with a guide of its own follows it.
    /// </summary>
    public virtual void OnShutDownGuide(bool guide)
    {
    }

    /// <summary>
    /// Whether the camera is free for the player's own settings (no mode section holds it).
    /// </summary>
    public virtual bool InFreeTime()
    {
        return true;
    }

    public virtual void SetShowResultDelayTime(float delayTime)
    {
        mShowResultDelayTime = delayTime;
    }

    /// <summary>
    /// The clock follows the song: on a time adjust it is set back to where the song is.
    /// </summary>
    public void AdjustTimeFromAudioSourceTimeNextFrame()
    {
        mAdjustNextFrame = true;
    }

    private void AdjustTimeFromAudioSourceTime()
    {
        if (mMusic != null && mMusic.isPlaying)
        {
            mTime = mMusic.time;
        }
    }

    private void ShowLeftTime()
    {
        if (m_TopInfo == null || StageInfo == null)
        {
            return;
        }
        int left = Mathf.Max(0, Mathf.CeilToInt(StageInfo.mMatchTime - mTime));
        if (left != mShownSecond)
        {
            mShownSecond = left;
            m_TopInfo.ShowMin((left / 60).ToString("00"));
            m_TopInfo.ShowSecond((left % 60).ToString("00"));
        }
    }

    #region Timeline

    protected void AddEvent(TimeLineElement tle)
    {
        mEvents.Add(tle);
    }

    /// <summary>
    /// Orders the events by time; events of the same time keep the order they were added in.
    /// </summary>
    protected void SortEvent()
    {
        mEvents = mEvents.OrderBy(e => e.m_Time).ToList();
    }

    protected void AddTimeEvent(float time, string functionName)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = functionName;
        tle.m_Time = time;
        AddEvent(tle);
    }

    /// <summary>
    /// The countdown type rides as a byte, as its readers unbox it.
    /// </summary>
    protected void AddCountDown(float time, MatchCountDown countDown)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStartCountDown";
        tle.m_Time = time;
        tle.pushParam((byte)countDown);
        AddEvent(tle);
    }

    protected void AddAdjustTime(float time)
    {
        AddTimeEvent(time, "OnAdjustTime");
    }

    protected void AddPrepareDance(float time)
    {
        AddTimeEvent(time, "OnPrepareDance");
    }

    protected void AddStartDance(float time)
    {
        AddTimeEvent(time, "OnStartDance");
    }

    protected void AddMatchEnd(float time)
    {
        AddTimeEvent(time, "OnMatchEnd");
    }

    protected void AddRoundOver(float time)
    {
        AddTimeEvent(time, "OnRoundOver");
    }

    protected void AddShowTimeBegin(float time)
    {
        AddTimeEvent(time, "OnShowTimeBegin");
    }

    protected void AddShowTimeEnd(float time)
    {
        AddTimeEvent(time, "OnShowTimeEnd");
    }

    /// <summary>
    /// The dancers line up until danceTime; their dance clips play at speed (song BPM over the
    /// clips' BPM).
    /// </summary>
    protected void OnQueueState(float danceTime, float speed)
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnQueueState", speed, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnAdjustTime(TimeLineElement tle)
    {
        AdjustTimeFromAudioSourceTime();
    }

    /// <summary>
    /// A dancer tells the server the dance is over and waits for the result (OnRoomEnd).
    /// </summary>
    private void OnMatchEnd(TimeLineElement tle)
    {
        if (mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
            if (RoomData.HasQuit)
            {
                BackToLobby();
            }
            else
            {
                if (m_bIsDancer)
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_EndRoom()
                    {
                        m_nRoomType = (byte)RoomData.RoomType
                    });
                }
                ShowSettleDown(true);
            }
        }
    }

    #endregion

    #region End of the match

    protected void ClearMusic()
    {
        mIsStart = false;
        if (mMusic != null)
        {
            mMusic.Stop();
        }
    }

    protected void ShowSettleDown(bool show)
    {
        if (m_SettleDown != null)
        {
            m_SettleDown.SetActive(show);
        }
    }

    /// <summary>
    /// The room was quit during the match: back to the lobby, with the quit's tip.
    /// </summary>
    protected void BackToLobby()
    {
        BackToWorldData data = new BackToWorldData();
        data.m_strTips = RoomData.QuitTips();
        RoomData.DestroyRoom();
        MainCoroutine.mainCoroutine.StartCoroutine(CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_lobby, data));
    }

    /// <summary>
    /// A watcher leaves the room during the match.
    /// </summary>
    protected void OnQuitRoom()
    {
        GameMsg_C2S_QuitRoom req = new GameMsg_C2S_QuitRoom();
        req.m_nQuitTo = (byte)RoomQuitTo.Lobby;
        NetworkMgr.SendMsg(req);
    }

    /// <summary>
    /// The server's result: a watcher's song stops here; once the dance is over each dancer plays
    /// its win or lose action (first place, or the winning team), then the score window opens.
    /// </summary>
    protected virtual void OnRoomEnd(GameMsgBase msg)
    {
        if (!m_bIsDancer && mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
        }

        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
        else if (!mMatchOpen)
        {
            ShowSettleDown(false);
            for (int i = 0; i < 4; i++)
            {
                PlayerBase playerBase = RoomData.GetRoomPlayerByPos(i);
                RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (playerBase != null && player != null)
                {
                    bool win = RoomData.DanceMode == RoomDanceMode.TEAM ? RoomData.IsWinnerTeam(player) : player.MarkInfo.Place == 1;
                    playerBase.gameObject.SendMessage("OnEndAction", win, SendMessageOptions.DontRequireReceiver);
                    if (CommonLogicData.IsMainPlayer(playerBase.RoleAttr.RoleID))
                    {
                        playerBase.gameObject.SendMessage("OnEndCheer", win ? WinClip : LoseClip, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            MainCoroutine.mainCoroutine.StartCoroutine(ShowResult());
        }
    }

    protected IEnumerator ShowResult()
    {
        List<RoomPlayer> players = new List<RoomPlayer>();
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.MarkInfo.Place > 0)
            {
                players.Add(player);
            }
        }
        yield return new WaitForSeconds(mShowResultDelayTime);
        UIMgr.ShowUISync(UIFlag.ui_score, players, mUIFlag);
    }

    /// <summary>
    /// A star trial's dance ended (its result is kept by LWStarLogic): its score window opens.
    /// </summary>
    protected void OnLWStarPVEEnd(GameMsgBase msg)
    {
        if (mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
        }
        ShowSettleDown(false);
        UIMgr.ShowUISync(UIFlag.ui_lwstarscore, null, mUIFlag);
    }

    #endregion
}
