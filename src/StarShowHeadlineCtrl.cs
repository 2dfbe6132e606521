/*
 * Drives the headline tab of the star-show screen. OnShow reads StarShowData to set the sign-up
 * text, loading overlay, photo capture, countdown and fan-reward badge, and Update ticks that
 * countdown down one whole second at a time. When the countdown runs out, it requests headline
 * data and keeps requesting it every m_RefreshInterval seconds until a later OnShow resets the
 * state. Handlers registered in Start react to sign-up info, cloth saving, rank info and
 * fan-reward responses, and the rank panel is created lazily on first use.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using UnityEngine;

public class StarShowHeadlineCtrl : StarShowTableBase
{
    [SerializeField]
    private UIImageButton m_BtnSignUp;

    [SerializeField]
    private UILabel m_LblSignUp;

    [SerializeField]
    private UILabel m_LblSignupCount;

    [SerializeField]
    private UILabel m_LblCountDown;

    [SerializeField]
    private StarShowSignUICtrl m_SignUICtrl;

    [SerializeField]
    private Transform m_TransPhoto;

    [SerializeField]
    private GameObject m_GoLoading;

    [SerializeField]
    private UILabel m_LblLoadingTips;

    [SerializeField]
    private UIToggleEx m_BtnShowTitle;

    [SerializeField]
    private GameObject m_GoSignInfo;

    [SerializeField]
    private GameObject m_GoFansReward;

    [SerializeField]
    private UILabel m_LblFansRewardCount;

    [SerializeField]
    private CreatePrefab m_PrefabRankCtrl;

    [SerializeField]
    private StarShowCtrl m_MainCtrl;

    /// <summary>
    /// Formatter for the remaining time; created in OnShow and only updated by RefreshLeftTime
    /// after that.
    /// </summary>
    private GameTime m_LeftTime;

    /// <summary>
    /// Remaining countdown in seconds; zero or below means no countdown is running.
    /// </summary>
    private float m_nLeftTime;

    /// <summary>
    /// Accumulated frame time, shared by the per-second countdown and the refresh polling.
    /// </summary>
    private float m_Delta;

    private float m_RefreshInterval = 5f;

    private int m_CacheDelta;

    /// <summary>
    /// While true and no countdown is running, Update sends a headline request every
    /// m_RefreshInterval seconds.
    /// </summary>
    private bool m_NeedRefresh = false;

    private string m_CurStateTips;

    private StarShowScene m_CurScene;

    private StarShowRankCtrl m_RankCtrl;

    /// <summary>
    /// Created on first access from m_PrefabRankCtrl and wired to m_MainCtrl's help handler. If
    /// creation fails, the prefab item is released and null is returned, so the next access tries
    /// again.
    /// </summary>
    private StarShowRankCtrl RankCtrl
    {
        get
        {
            if (null == m_RankCtrl && null != m_PrefabRankCtrl)
            {
                m_RankCtrl = m_PrefabRankCtrl.CreateItemPrefab<StarShowRankCtrl>();
                if (null != m_RankCtrl)
                {
                    if (null != m_MainCtrl)
                    {
                        m_RankCtrl.Init(new Callback(m_MainCtrl.OnClickHelp));
                    }
                    else
                    {
                        Debug.LogError("StarShowHeadlineCtrl.RankCtrl.get m_MainCtrl can not be null");
                    }
                }
                else
                {
                    Debug.LogWarning("StarShowHeadlineCtrl.RankCtrl.get m_PrefabRankCtrl CreateItemPrefab fail");
                    m_PrefabRankCtrl.ReleaseItem();
                }
            }
            return m_RankCtrl;
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes, OnGetSignUpInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SaveClothRes, OnSaveClothRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetRankRewardInfoRes, OnGetRankInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetFanRewardsRes, OnGetFanRewardsRes);
    }

    void OnToggleShowTitle(bool state)
    {
        if (null != m_CurScene)
        {
            m_CurScene.ShowHeadlineTitle(state);
        }
    }

    private void OnSaveClothRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_SaveClothRes msg = Msg as GameMsg_S2C_StarShow_SaveClothRes;
        if (null != msg)
        {
            if (StarShowSaveClothRes.Success == msg.m_nSaveClothRes)
            {
                // A successful save requests headline data again, and the follow-up in
                // OnSaveClothSuc runs only once the player confirms the tip box.
                StarShowMsgSender.SendHeadlineMsg();
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SaveCloth_Suc"), OnSaveClothSuc);
            }
            else
            {
                // The failure tip key is built by appending the result value, giving one key per
                // failure code.
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SaveCloth_Fail_" + msg.m_nSaveClothRes));
            }
        }
    }

    void OnSaveClothSuc()
    {
        m_MainCtrl.ShowSignUpGuide();
        UIMgr.HideUI(PrideLor.Client.Common.UIFlag.ui_itembagpick);
    }

    void Update()
    {
        // Countdown phase: whole seconds are moved from m_Delta to the countdown and the fraction
        // is kept. For example, an m_Delta of 1.3 subtracts 1 and carries 0.3; a 2.4-second frame
        // subtracts 2 at once.
        if (m_nLeftTime > 0f)
        {
            m_Delta += Time.deltaTime;
            if (m_Delta >= 1f)
            {
                m_CacheDelta = (int)m_Delta;
                m_Delta -= m_CacheDelta;
                m_nLeftTime -= m_CacheDelta;
                RefreshLeftTime();
                if (m_nLeftTime <= 0f)
                {
                    // Once the countdown reaches zero, headline data is requested and the polling
                    // phase begins.
                    StarShowMsgSender.SendHeadlineMsg();
                    m_NeedRefresh = true;
                }
            }
        }
        else if (m_NeedRefresh)
        {
            // Polling phase, reached after the countdown ends or when it was negative: a request
            // is sent every m_RefreshInterval seconds (5 by default) until OnShow clears
            // m_NeedRefresh.
            m_Delta += Time.deltaTime;
            if (m_Delta >= m_RefreshInterval)
            {
                m_Delta -= m_RefreshInterval;
                StarShowMsgSender.SendHeadlineMsg();
            }
        }
    }

    public override void OnShow(object data)
    {
        // Hides a rank panel left open from an earlier visit without forcing one to be created.
        if (null != m_RankCtrl)
        {
            m_RankCtrl.IsShow = false;
        }

        // The scene component is looked up once and cached for later shows.
        if (null == m_CurScene)
        {
            SceneBehaviourBase curSceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
            if (null != curSceneBehaviour)
            {
                m_CurScene = curSceneBehaviour.GetComponent<StarShowScene>();
            }
        }

        if (null != m_LblSignUp)
        {
            string strTips = StarShowData.HasSignUp ? "StarShow_AlreaSignUp" : "StarShow_NeedSignUp";
            m_LblSignUp.text = SystemTips.GetTipsContent(strTips);
        }

        // HideHeadlinePlayer also serves as the loading flag: the loading tip is refreshed and the
        // overlay shown only while it is set.
        bool isLoading = StarShowData.HideHeadlinePlayer;
        if (isLoading)
        {
            SetLoadingText();
        }

        if (null != m_GoLoading)
        {
            m_GoLoading.SetActive(isLoading);
        }

        bool isOpen = !StarShowData.HeadlineClose;
        if (isOpen)
        {
            if (null != m_TransPhoto)
            {
                PhotoCaptureControl.AttachPhotoCapture(m_TransPhoto, false, null, null, ShareUIFlag.None);
            }
            m_NeedRefresh = false;
            int nCountDownSecond = StarShowData.CountDown;

            // A negative countdown skips the timer and starts polling at once. Otherwise one
            // second is added, so a count of 10 is shown as 11 until the first whole second
            // passes.
            if (nCountDownSecond < 0)
            {
                m_NeedRefresh = true;
                m_nLeftTime = 0;
            }
            else
            {
                m_NeedRefresh = false;
                m_nLeftTime = nCountDownSecond + 1;
            }
            m_LeftTime = new GameTime(m_nLeftTime);
            // The countdown label key is chosen by appending the current star-show state to
            // StarShow_HeadlineCD_.
            m_CurStateTips = "StarShow_HeadlineCD_" + StarShowData.State.ToString();
            RefreshLeftTime();

            if (null != m_LblSignupCount)
            {
                m_LblSignupCount.text = SystemTips.GetTipsContent("StarShow_SignUpCount", null, StarShowData.SignupCount.ToString());
            }
        }
        else
        {
            // With the headline closed, both the timer and the polling stop.
            m_NeedRefresh = false;
            m_nLeftTime = 0;
        }

        if (null != m_GoSignInfo)
        {
            m_GoSignInfo.SetActive(isOpen);
        }
        if (null != m_BtnSignUp)
        {
            m_BtnSignUp.gameObject.SetActive(isOpen);
        }
        if (null != m_BtnShowTitle)
        {
            if (isOpen)
            {
                // Each time the tab is shown while open, the title toggle is re-initialised in the
                // off state.
                m_BtnShowTitle.Init(false, new Callback<bool>(OnToggleShowTitle));
            }
            else
            {
                m_BtnShowTitle.gameObject.SetActive(false);
            }
        }

        SetFansReward(StarShowData.RewardCount);
    }

    public override void OnHide()
    {
        base.OnHide();
        // Detaches the photo capture that OnShow attached.
        PhotoCaptureControl.DettachPhotoCapture();
    }

    void RefreshLeftTime()
    {
        if (null != m_LblCountDown)
        {
            string strLeftTime = null;
            // strLeftTime starts null, and C# concatenation treats null as empty, so the text is
            // an optional day prefix followed by the GameTime string; without m_LeftTime, null is
            // passed into the tip.
            if (null != m_LeftTime)
            {
                m_LeftTime.UpdateTime(m_nLeftTime);
                if (m_LeftTime.Day > 0)
                {
                    strLeftTime += (uint)m_LeftTime.Day + SystemTips.GetTipsContent("All_Day");
                }
                strLeftTime += m_LeftTime.ToString();
            }

            m_LblCountDown.text = SystemTips.GetTipsContent(m_CurStateTips, null, strLeftTime);
        }
    }

    void OnClickSignUp()
    {
        // During voting, a player who has not signed up only gets the StarShow_SignUp_Finish tip;
        // every other case sends the sign-up request.
        if (StarShowState.Voting == StarShowData.State && !StarShowData.HasSignUp)
        {
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SignUp_Finish"));
        }
        else
        {
            StarShowMsgSender.SendSignUpMsg();
        }
    }

    void OnClickRankRule()
    {
        // The rank rules need RankIndexList. When it is missing, the request is sent and
        // OnGetRankInfo opens the panel once the response arrives.
        if (null == StarShowData.RankIndexList)
        {
            StarShowMsgSender.SendRankInfoMsg();
        }
        else
        {
            OpenRankRule();
        }
    }

    void OnClickFansReward()
    {
        // Claims the current reward count; OnGetFanRewardsRes then redraws the badge from
        // StarShowData.
        StarShowMsgSender.SendGetFansRewardMsg(StarShowData.RewardCount);
    }

    void OpenRankRule()
    {
        RankCtrl.Show();
    }

    void OnGetRankInfo(GameMsgBase Msg)
    {
        OpenRankRule();
    }

    void OnGetFanRewardsRes(GameMsgBase Msg)
    {
        SetFansReward(StarShowData.RewardCount);
    }

    void OnGetSignUpInfoRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetSignUpInfoRes msg = Msg as GameMsg_S2C_StarShow_GetSignUpInfoRes;
        if (null != msg)
        {
            // Signed-up players get the sign-up view, while others are sent to pick clothes under
            // the returned title. The sign-up guide is shown in both cases.
            if(msg.m_StarShowSignInfo.m_IsSignUp)
            {
                m_SignUICtrl.InitUIView();
            }
            else
            {
                StarShowData.ShowChooseCloth(msg.m_StarShowSignInfo.m_StrTitle, null);
            }
            m_MainCtrl.ShowSignUpGuide();
        }
    }

    void SetLoadingText()
    {
        if (null != m_LblLoadingTips)
        {
            m_LblLoadingTips.text = SystemTips.GetTipsContent(StarShowData.GetHeadlineLoadingTips());
        }
    }

    void SetFansReward(ushort rewardCount)
    {
        if (null != m_GoFansReward)
        {
            // The badge is shown only for a positive count; the label text is set either way.
            m_GoFansReward.SetActive(rewardCount > 0);
        }

        if (null != m_LblFansRewardCount)
        {
            m_LblFansRewardCount.text = rewardCount.ToString();
        }
    }
}
