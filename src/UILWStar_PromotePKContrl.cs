/*
 * Runs the promote PK window. Each show, refresh and start-PK response resets the panels and sets
 * up the cutscene and the two score headers from LWStarPromoteData. Round results come in two
 * steps. The single-result network message only stores itself and raises mHasRoundScore, and the
 * Messenger round-result event starts a coroutine that waits for that flag before it fills the
 * round panel. The multi-result message is stored in the same way until the all-end event shows
 * it. Messenger listeners follow OnEnable/OnDisable, network processors are added in Start, and
 * hiding the window releases the child views, the stored results and the promote data.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using UnityEngine;
using System;
using PrideLor.Client.Logic;

/// <summary>
/// One side's header: the team score shown as the win count, plus the member's name and score.
/// </summary>
[Serializable]
public class LWStarPKUIScoreNode
{
    [SerializeField]
    private UINumLabel mCusLblGroupScore;       // 小队总分

    [SerializeField]
    private UILabel mLblMemberName;     // 成员名称

    [SerializeField]
    private UILabel mLblMemberScore;    // 成员分数

    private LWStarPVPPlayerInfo mPlayerInfo;

    /// <summary>
    /// The info is stored even when null, but the labels are only written when it is non-null; the
    /// member score starts from m_nCurScore.
    /// </summary>
    public void InitData(LWStarPVPPlayerInfo data)
    {
        mPlayerInfo = data;

        if (null != mPlayerInfo)
        {
            mCusLblGroupScore.SetNumValue(data.m_nWinCount);
            mLblMemberName.text = data.m_strRoleName;
            mLblMemberScore.text = data.m_nCurScore.ToString();
        }
    }

    /// <summary>
    /// Shows CalcedScore from the info stored by InitData, which must have been non-null because
    /// mPlayerInfo is read without a check.
    /// </summary>
    public void RefreshMemberScore()
    {
        if (null != mLblMemberScore)
        {
            mLblMemberScore.text = mPlayerInfo.CalcedScore.ToString();
        }
    }

    private void RefreshGroupScore()
    {
        if (null != mCusLblGroupScore)
        {
            mCusLblGroupScore.SetNumValue(mPlayerInfo.m_nWinCount);
        }
    }
}

public class UILWStar_PromotePKContrl : UIWnd
{
    /// <summary>
    /// InitWnd hides every entry except the one named "MainPanel"; the entries are read without a
    /// null check.
    /// </summary>
    [SerializeField]
    [Header("init need hide")]
    private GameObject[] mInitNeedHideArr;

    [SerializeField]
    [Header("过场动画")]
    private UILWStar_PromotePkCutscene mPKCutscene;     // pk开始之间的过场

    /// <summary>
    /// Moved to the origin while the cutscene plays, then back to m_OriPKObjPos.
    /// </summary>
    [SerializeField]
    private  Transform[] mCutsceneNode;                 // PKCutscene的父节点

    [SerializeField]
    [Header("上部分数显示")]
    private LWStarPKUIScoreNode mLeftScoreNode;         // 左边得分节点

    [SerializeField]
    private LWStarPKUIScoreNode mRightScoreNode;        // 右边的得分节点

    [SerializeField]
    [Header("比赛结束展示")]
    private UILWStar_PromotePKResult mPromotePKResult;  // 胜败展示界面

    [SerializeField]
    [Header("回合结束展示")]
    private UILWStar_PromotePKRound mPromotePKRound;    // 每一回合的展示界面

    [SerializeField]
    private TweenAlpha m_TweenCameraBlack;

    /// <summary>
    /// Rest position that the cutscene nodes return to once the switch is over.
    /// </summary>
    private Vector3 m_OriPKObjPos = new Vector3( 3600f, 0f, -20f );

    [SerializeField]
    private UIPanel mPanelScoreNode;

    [SerializeField]
    private CreatePrefab mPromoteTitleShowUI;

    private UILWStar_PromoteTitleShow mPromoteTitleShow;
    /// <summary>
    /// Set by OnTShowSingleResult and cleared by StartShowRoundResult, so each round waits for its
    /// own server result.
    /// </summary>
    private   bool    mHasRoundScore  = false;
    private GameMsg_S2C_LWStar_TShowSingleResult mSingleResult;
    private GameMsg_S2C_LWStar_TShowMultiResult mMultiResult;
    private LWStarCommonDanceResult mLeftResult;
    private LWStarCommonDanceResult mRightResult;

    /// <summary>
    /// Vertical step per missing score line used when offsetting the title show; see
    /// ShowPromoteSuccess.
    /// </summary>
    [SerializeField]
    private float mfConstHeight = 22f;

    public override UIFlag UIID
    {
        get
        {
            return (UIFlag.ui_lwstarpk);
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The window is reset before the base show logic runs.
        InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        InitWnd();
        base.OnRefreshWnd();
    }
    
    public override  void OnHideWnd()
    {
        base.OnHideWnd();
        if (null != mPKCutscene)
        {
            mPKCutscene.Release();
        }

        if (null != mPromotePKRound)
        {
            mPromotePKRound.Release();
        }

        if (null != mPromotePKResult)
        {
            mPromotePKResult.OnHideUI();
        }

        if (null != mPromoteTitleShow)
        {
            mPromoteTitleShow.Release();
        }

        mSingleResult   =   null;
        mMultiResult    =   null;
        mLeftResult     =   null;
        mRightResult    =   null;

        // Runs after the child views are released and the stored results are cleared.
        LWStarPromoteData.ReleaseData();
    }

    protected override void  OnEnable()
    {
        base.OnEnable();
        // Each listener added here has a matching removal in OnDisable, so events only reach an
        // enabled window.
        Messenger.AddListener("LWSTAR_TURN_CAMERA_LIGHT_EVT", OnMessangerTurnCameraToLight);
        Messenger.AddListener("LWSTAR_TURN_CAMERA_BLBACK_EVT", OnMessangerTurnCameraToBlack);
        Messenger.AddListener("LWSTAR_SHOWROUND_CUTSCENE_BEGIN_EVT", OnMessangerShowRoundCutscene);
        Messenger.AddListener("LWSTAR_REFRESH_SCORE_EVT", OnMessangerRefreshScore);
        Messenger.AddListener("LWSTAR_PK_ROUND_RESULT_SHOW", OnMessengerShowRoundResult);
        Messenger.AddListener("LWSTAR_PK_ALL_END", OnMessangerAllEnd);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("LWSTAR_TURN_CAMERA_LIGHT_EVT", OnMessangerTurnCameraToLight);
        Messenger.RemoveListener("LWSTAR_TURN_CAMERA_BLBACK_EVT", OnMessangerTurnCameraToBlack);
        Messenger.RemoveListener("LWSTAR_SHOWROUND_CUTSCENE_BEGIN_EVT", OnMessangerShowRoundCutscene);
        Messenger.RemoveListener("LWSTAR_REFRESH_SCORE_EVT", OnMessangerRefreshScore);
        Messenger.RemoveListener("LWSTAR_PK_ROUND_RESULT_SHOW", OnMessengerShowRoundResult);
        Messenger.RemoveListener("LWSTAR_PK_ALL_END", OnMessangerAllEnd);
    }

    protected void Start()
    {
        // Unlike the Messenger listeners, these processors are added in Start and not in OnEnable.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_StartPKRes, OnGetPKDataRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_TShowSingleResult, OnTShowSingleResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_TShowDanceEndResult, OnTShowMultiResult);
    }

    #region 私有方法
    private void InitWnd()
    {
        if (null != mInitNeedHideArr)
        {
            for (int i = 0; i < mInitNeedHideArr.Length; i++)
            {
                // Matched by GameObject name, so renaming that object changes which entries get
                // hidden.
                if (mInitNeedHideArr[i].name == "MainPanel")
                {
                    continue;
                }
                UIUtils.SetActive(mInitNeedHideArr[i], false);
            }
        }

        InitCutscene();
    }

    void OnMessangerTurnCameraToBlack()
    {
        if (m_TweenCameraBlack != null)
        {
            // Plays the alpha tween forward to fade to black; OnMessangerTurnCameraToLight plays
            // it in reverse.
            m_TweenCameraBlack.Play(true);
        }
    }

    void OnMessangerTurnCameraToLight()
    {
        if (m_TweenCameraBlack != null)
        {
            m_TweenCameraBlack.Play(false);
        }
    }

    void OnMessangerShowRoundCutscene()
    {
        StartCoroutine(ShowCutsceneSwitching());
    }

    void OnMessangerRefreshScore()
    {
        if (null != mLeftScoreNode)
        {
            mLeftScoreNode.RefreshMemberScore();
        }

        if (null != mRightScoreNode)
        {
            mRightScoreNode.RefreshMemberScore();
        }
    }

    void OnMessengerShowRoundResult()
    {
       StartCoroutine(StartShowRoundResult());
    }

    // 回合结束展示
    IEnumerator StartShowRoundResult()
    {
        // Checks once per frame until the single-result message has arrived.
        while (!mHasRoundScore)
        {
            yield return null;
        }
        // The flag is cleared before showing, so the next round event waits for a new message.
        mHasRoundScore = false;
        IEnumerator itor = ShowRoundResult();
        while (itor.MoveNext())
        {
            yield return null;
        }
        
        // The round panel stays on screen for 2 seconds before either branch below runs.
        yield return new WaitForSeconds(2f);
        // In the once-avatar mode the round panel stays and the title is offset by the winner's
        // score line count, defaulting to 3. In other modes the round panel is hidden.
        if (LWStarPromoteData.GetCurrentExamType() == ELWStarChallengeType.TShowPVPOnceAvator)
        {
            LWStarCommonDanceResult result = CreateDanceResult(mSingleResult.m_WinerDanceResult, mSingleResult.m_LoserDanceResult, true);
            int line = 3;
            if (null != result && null != result.m_listScore)
            {
                line = result.m_listScore.Count;
            }
            ShowPromoteSuccess(line);
        }
        else
        {
            HideRoundResult();
        }
        // Sent after either branch, once the round display is finished.
        Messenger.Broadcast("LWSTAR_PK_ROUND_RESULT_HIDE");
    }

    IEnumerator ShowRoundResult()
    {
        IEnumerator itor = ShowSingleResult(mSingleResult);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The score header panel is disabled while the round panel is shown; HideRoundResult
        // enables it again.
        if (null != mPanelScoreNode)
        {
            mPanelScoreNode.enabled = false;
        }
    }

    private void HideRoundResult()
    {
        if (null != mPromotePKRound)
        {
            mPromotePKRound.Release();
            UIUtils.SetActive(mPromotePKRound, false);
        }

        if (null != mPanelScoreNode)
        {
            mPanelScoreNode.enabled = true;
        }
    }

    void OnMessangerAllEnd()
    {
        StartCoroutine(ShowMultiResult(mMultiResult));
    }

    /// <summary>
    /// Cutscene sequence: nodes to the origin, cutscene reset, set to the current round and played,
    /// score panel off, a 5-second wait, then nodes back and panel on. With no node array it only
    /// yields once and sends no end event.
    /// </summary>
    IEnumerator ShowCutsceneSwitching()
    {
        //因为Camera的Locator对于情花的父子关系，要重置节点关系。
        if (null != mCutsceneNode)
        {
            for (int i = 0; i < mCutsceneNode.Length; i++)
            {
                if (null != mCutsceneNode[i])
	            {
                    mCutsceneNode[i].localPosition = Vector3.zero;
                }
                else
                {
                    Debug.LogError("UILWStar_PromotePKContrl ShowCutsceneSwitching, mCutsceneNode[i] == null, i=" +i);
                }
            }

            if (null != mPKCutscene)
            {
                mPKCutscene.ResetAni();
                mPKCutscene.UpdateCurRound(LWStarPromoteData.CurrentRound);

                mPKCutscene.PlayAni();
            }

            if ( null != mPanelScoreNode  )
            {
                mPanelScoreNode.enabled = false;
            }
            else
            {
                Debug.LogError("mPanelScoreNode is null");
            }

            // Fixed 5-second hold; the end event below is sent only after this wait.
            yield return new WaitForSeconds(5f);


            for (int i = 0; i < mCutsceneNode.Length; i++)
            {
                if (null != mCutsceneNode[i])
                {
                    mCutsceneNode[i].localPosition = m_OriPKObjPos;
                }
                else
                {
                    Debug.LogError("UILWStar_PromotePKContrl ShowCutsceneSwitching, mCutsceneNode[i] == null, i=" + i);
                }
            }
            
            if (null != mPanelScoreNode)
            {
                 mPanelScoreNode.enabled  = true;
            }


            // DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing listens.
            Messenger.Broadcast("LWSTAR_SHOWROUND_CUTSCENE_END_EVT", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            yield return null;
        }
    }

    // 获取pk双方信息通知回调
    private void OnGetPKDataRes(GameMsgBase msg)
    {
        // The message body is not read; the response only triggers a rebuild from
        // LWStarPromoteData.
        InitCutscene();
    }

    private void InitCutscene()
    {
        if (null != mPKCutscene)
        {
            // The old cutscene is released before it is set up again, so repeated calls from show,
            // refresh and the start-PK response rebuild it.
            mPKCutscene.Release();

            // Multi-match is decided for CharmLevel + 1, the level being promoted to.
            mPKCutscene.InitCutscene(LWStarDataMgr.IsMultiMatch(LWStarData.CharmLevel + 1),
                LWStarPromoteData.LeftPlayerInfo, LWStarPromoteData.RightPlayerInfo);
        }


        if (null != mLeftScoreNode)
        {
            mLeftScoreNode.InitData(LWStarPromoteData.LeftPlayerInfo);
        }

        if (null != mRightScoreNode)
        {
            mRightScoreNode.InitData(LWStarPromoteData.RightPlayerInfo);
        }
    }

    private void OnTShowMultiResult(GameMsgBase msg)
    {
        // The as-cast gives null for any other message type, and ShowMultiResult then only yields
        // once.
        mMultiResult = msg as GameMsg_S2C_LWStar_TShowMultiResult;
    }

    private void OnTShowSingleResult(GameMsgBase msg)
    {  
        // 回合结束数据 展示是异步的。
        
        GameMsg_S2C_LWStar_TShowSingleResult singleMsg = msg as GameMsg_S2C_LWStar_TShowSingleResult;

          // Only a correctly typed message raises the flag, so a wrong type leaves the waiting
          // coroutine still waiting.
          if (null != singleMsg)
          {
               mHasRoundScore = true;
               mSingleResult = singleMsg;
          }
   }

    private IEnumerator ShowSingleResult(GameMsg_S2C_LWStar_TShowSingleResult msg)
    {
        if (null != mPromotePKRound)
        {
            UIUtils.SetActive(mPromotePKRound, true);

            // Results are mapped by role id, so the left panel always shows the left player
            // whether they won or lost.
            if (msg.m_WinerDanceResult.RoleId == LWStarPromoteData.LeftPlayerInfo.m_nRoleId)
            {
                mLeftResult = CreateDanceResult(msg.m_WinerDanceResult, msg.m_LoserDanceResult, true);
                mRightResult = CreateDanceResult(msg.m_LoserDanceResult, msg.m_WinerDanceResult, false);
            }
            else
            {
                mLeftResult = CreateDanceResult(msg.m_LoserDanceResult, msg.m_WinerDanceResult, false);
                mRightResult = CreateDanceResult(msg.m_WinerDanceResult, msg.m_LoserDanceResult, true);
            }

            IEnumerator itor = mPromotePKRound.InitData(mLeftResult, mRightResult, "PVP");
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    // 多人较量PK结果展示
    private IEnumerator ShowMultiResult(GameMsg_S2C_LWStar_TShowMultiResult msg)
    {
        if (null != msg)
        {
            if (null != mPromotePKResult)
            {
                UIUtils.SetActive(mPromotePKResult, true);

                // Same left/right mapping by role id as ShowSingleResult.
                if (msg.m_WinerMultiResult.RoleId == LWStarPromoteData.LeftPlayerInfo.m_nRoleId)
                {
                    mLeftResult = CreateMultiDanceResult(msg.m_WinerMultiResult, true);
                    mRightResult = CreateMultiDanceResult(msg.m_LoserMultiResult, false);
                }
                else
                {
                    mLeftResult = CreateMultiDanceResult(msg.m_LoserMultiResult, false);
                    mRightResult = CreateMultiDanceResult(msg.m_WinerMultiResult, true);
                }
                IEnumerator itor = mPromotePKResult.OnInitUI(mLeftResult, mRightResult);

                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // One-second pause after both sides are filled, then the title uses the default 3
            // lines.
            yield return new WaitForSeconds(1f);
            ShowPromoteSuccess(3);
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Shows the title only when IsPromoteSuccess is set. The view is created on first use and
    /// reused after that. The offset is (3 - line) * mfConstHeight: for example, 2 lines at 22 give
    /// 22 up, and 3 lines give 0.
    /// </summary>
    private void ShowPromoteSuccess(int line)
    {
        if (LWStarPromoteData.IsPromoteSuccess)
        {
            if (null == mPromoteTitleShow)
            {
                mPromoteTitleShow = mPromoteTitleShowUI.CreateItemPrefab<UILWStar_PromoteTitleShow>();
            }

            if (null != mPromoteTitleShow)
            {
                mPromoteTitleShowUI.UpdatePrefabOffset(new Vector3(0f, (3 - line) * mfConstHeight, 0f));
                mPromoteTitleShow.InitData();
            }
        }
    }

    private LWStarCommonDanceResult CreateDanceResult(LWStarDanceResult danceResult, LWStarDanceResult releatedResult, bool isWin)
    {
        // The base result comes from LWStarPromoteData; only the name and sex are filled in here.
        LWStarCommonDanceResult result = LWStarPromoteData.CreateDanceResult(danceResult, releatedResult, isWin);

        LWStarPVPPlayerInfo info = LWStarPromoteData.LeftPlayerInfo;

        // If the left player does not match, the right player is used without checking its id. If
        // the left info is null, name and sex are left as created.
        if ( null != info &&  danceResult.RoleId != info.m_nRoleId )
        {
            info = LWStarPromoteData.RightPlayerInfo;
        }

        if (null != info)
        {
            result.m_strRoleName = info.m_strRoleName;
            result.m_nSex = info.m_bIsBoy ? (byte)Sex_Type.Male : (byte)Sex_Type.Female;
        }

        return result;
    }

    /// <summary>
    /// Builds a result whose score list holds a single entry: the win count as text, which the
    /// result view parses back as an int.
    /// </summary>
    private LWStarCommonDanceResult CreateMultiDanceResult(LWStarPVPMultiResult danceResult, bool isWin)
    {
        LWStarCommonDanceResult result = new LWStarCommonDanceResult();
        result.m_eDanceType = danceResult.m_eDanceType;
        result.m_nRoleId = danceResult.RoleId;
        // Unlike CreateDanceResult, the chosen info is used without a null check, so the matching
        // side's player info must exist.
        LWStarPVPPlayerInfo info = LWStarPromoteData.LeftPlayerInfo;

        if ( null != info && danceResult.RoleId != info.m_nRoleId )
        {
            info = LWStarPromoteData.RightPlayerInfo;
        }

        result.m_strRoleName = info.m_strRoleName;
        result.m_nSex = info.m_bIsBoy ? (byte)Sex_Type.Male : (byte)Sex_Type.Female;
        result.m_listScore = new List<string>();
        result.m_listScore.Add(danceResult.m_nWinCount.ToString());
        result.m_IsWiner = isWin;

        return result;
    }
    #endregion

    private void OnClickLeave()
    {
        // 将自己重置为显示状态，之前使用运营活动离开的时候，会把自己设置为透明状态。
        PlayerBase player = CommonLogicData.MainPlayer;
        // Makes the main player visible again before leaving.
        if ( null != player )
        {
            player.IsToShow = true;
        }

        if (null != CSceneBehaviour.Current)
        {
            LWStarPKScene pkScene = CSceneBehaviour.Current.gameObject.GetComponent<LWStarPKScene>();
            // The scene is released first so that its performers are reset before the room is
            // left.
            if (null != pkScene)
            {
                //在 离开PK时，表演者需 重置， PK场景释放掉想要修改的 动作回调
                pkScene.OnReleaseScene();
            }
        }

        // The quit request is sent only if the promote has not already ended; the flag is set
        // right after, so a second leave does not send it again.
        if (false == LWStarPromoteData.IsInPromoteEnd)
        {
            LWStarMsgSender.SendQuitRoomReq();
        }
        LWStarPromoteData.IsInPromoteEnd = true;
        LWStarMsgSender.SendGetFameOfHallInfoReq();
        InstanceBase<CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();
        
        UIMgr.HideUI(UIFlag.ui_lwstarpk);
    }
}
