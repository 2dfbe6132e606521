/*
 * Drives the catwalk PK battle window. Server message handlers are added in Start, and messenger
 * listeners are added while the window is shown; together they feed the score nodes, the
 * round-switch cut-scene, the praise panel, the per-round result panel and the end result panel. A
 * round switch runs as a coroutine that moves the cut-scene nodes to the origin for five seconds
 * and then moves them back. A round result needs two events, the server round score and the
 * round-result-show message, which can arrive in either order. The m_isWaittingRoundResult and
 * m_hasRoundScore flags let whichever event arrives second start the display. Leaving releases the
 * result textures, the scene and the battle data, then hides the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;

public class CatWalkPKUI_Control : UIWnd
{
    [SerializeField]
    CatWalkPKUI_CutScene m_CatWalkPKUI_CutScene = null;
    [SerializeField]
    Transform[] m_CutSceneNode = null;
    /// <summary>
    /// Local position the cut-scene nodes go back to once a round switch ends; during the switch
    /// they sit at the origin.
    /// </summary>
    Vector3 m_OriPKObjPos = new Vector3(3600, 0f, -20f);
    [SerializeField]
    private CatWalkPKUI_RoundResult m_curRoundResult = null;
    [SerializeField]
    private UIPanel m_panelScoreNode = null;
    [SerializeField]
    GameObject m_ObjFacialBtn = null;
    [SerializeField]
    GameObject m_ObjFacialExpressions = null;
    [SerializeField]
    TweenAlpha m_TweenCameraBlack = null;

    [SerializeField]
    private CatWalkPKUI_EndResult m_endResult = null;

    [SerializeField]
    private CatWalkPKUIScoreNode m_leftScoreNode = null;
    [SerializeField]
    private CatWalkPKUIScoreNode m_rightScoreNode = null;

    [SerializeField]
    private CatWalkPraiseUI_Control m_PraiseUIControl = null;

    public override UIFlag UIID { get { return UIFlag.ui_catwalkpk; } }

   

    // Use this for initialization
    void Start()
    {
        // Server handlers are added once in Start, unlike the messenger listeners, which are added
        // in OnShowWnd and removed in OnHideWnd.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoleScore, OnCatWalkNotifyFightScore);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, OnCatWalkRequestFightDataRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoundScore, OnCatWalkNotifyRoundScore);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EndFighting, OnCatWalkEndFighting);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_DianzanResult, OnPraiseResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_CallDianzanResult, OnCallPraiseResult);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Facial, end-result and round-result objects are hidden here so each showing starts
        // without panels left over from a previous battle.
        if (null != m_ObjFacialExpressions)
        {
            m_ObjFacialExpressions.SetActive(false);
        }
        if (null != m_ObjFacialBtn)
        {
            m_ObjFacialBtn.SetActive(false);
        }
        if (null != m_endResult)
        {
            m_endResult.gameObject.SetActive(false);
        }
        if (null != m_curRoundResult)
        {
            m_curRoundResult.gameObject.SetActive(false);
        }

        // 刷新原队伍相关
        if (null != m_leftScoreNode)
        {
            // Only team info is set when the window shows; member info is set later, in
            // OnCatWalkRequestFightDataRes.
            m_leftScoreNode.InitDanceGroupInfo(CatWalkBattleData.LeftDanceGroupInfo);
        }
        if (null != m_rightScoreNode)
        {
            m_rightScoreNode.InitDanceGroupInfo(CatWalkBattleData.RightDanceGroupInfo);
        }

        if (null != m_PraiseUIControl)
        {
            // Passes false here; after each round switch the same call passes true only when the
            // main player is neither fighter.
            m_PraiseUIControl.OnInitUI(false);
        }

        // Each listener added here is removed in OnHideWnd with the same delegate. An add without
        // a matching remove would leave a handler attached after the window hides.
        Messenger.AddListener("CATWALK_TURN_CAMERA_BLACK", OnMessangerTurnCameraToBlack);
        Messenger.AddListener("CATWALK_TURN_CAMERA_LIGHT", OnMessangerTurnCameraToLight);
        Messenger.AddListener("CATWALK_ROUNDSWITCH_BEGIN", OnMessangerShowCutSceneSwitching);
        Messenger.AddListener("CATWALK_PK_RESULT", OnMessangerShowFacialBtn);
        Messenger.AddListener("CATWALK_PK_REFRESH_SCORE", OnMessengerRefreshScore);
        Messenger.AddListener("CATWALK_PK_ROUND_RESULT_SHOW", OnMessengerShowRoundResult);
        Messenger.AddListener("CATWALK_PK_ALL_END", OnMessangerAllEnd);
        Messenger<TShowRoleScore>.AddListener("CATWALK_PK_NOTIFY_ROLE_SCORE", OnNotifyRoleScore);

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        Messenger.RemoveListener("CATWALK_TURN_CAMERA_BLACK", OnMessangerTurnCameraToBlack);
        Messenger.RemoveListener("CATWALK_TURN_CAMERA_LIGHT", OnMessangerTurnCameraToLight);
        Messenger.RemoveListener("CATWALK_ROUNDSWITCH_BEGIN", OnMessangerShowCutSceneSwitching);
        Messenger.RemoveListener("CATWALK_PK_RESULT", OnMessangerShowFacialBtn);
        Messenger.RemoveListener("CATWALK_PK_REFRESH_SCORE", OnMessengerRefreshScore);
        Messenger.RemoveListener("CATWALK_PK_ROUND_RESULT_SHOW", OnMessengerShowRoundResult);
        Messenger.RemoveListener("CATWALK_PK_ALL_END", OnMessangerAllEnd);
        Messenger<TShowRoleScore>.RemoveListener("CATWALK_PK_NOTIFY_ROLE_SCORE", OnNotifyRoleScore);

        base.OnHideWnd();
    }

    

    private void OnCatWalkNotifyFightScore(GameMsgBase msg)
    {
        // The direct cast throws on a mismatched type instead of giving null. The score is
        // forwarded only when both score nodes report players.
        GameMsg_S2C_TShow_NotifyRoleScore gtMsg = (GameMsg_S2C_TShow_NotifyRoleScore)msg;
        if (null != gtMsg && !m_leftScoreNode.IsPlayerEmpty && !m_rightScoreNode.IsPlayerEmpty)
        {
            OnNotifyRoleScore(gtMsg.m_RoleScore);
        }
    }

    /// <summary>
    /// Also reached directly through the CATWALK_PK_NOTIFY_ROLE_SCORE messenger event. The side is
    /// chosen by role ID, and an ID matching neither fighter is ignored. The node refreshes from
    /// its own data, so roleScore only selects the side.
    /// </summary>
    private void OnNotifyRoleScore(TShowRoleScore roleScore)
    {
        if (null != roleScore )
        {
            if (roleScore.m_nRoleID == CatWalkBattleData.LeftPlayerID)
            {
                m_leftScoreNode.RefreshMemberScore();
            }
            else if (roleScore.m_nRoleID == CatWalkBattleData.RightPlayerID)
            {
                m_rightScoreNode.RefreshMemberScore();
            }
        }
    }

    private void OnCatWalkRequestFightDataRes(GameMsgBase msg)
    {
        // The message content is not read; everything comes from CatWalkBattleData. The cut-scene
        // and both score nodes must be assigned.
        m_CatWalkPKUI_CutScene.InitCutScene();

        // 队伍
        m_leftScoreNode.InitDanceGroupInfo(CatWalkBattleData.LeftDanceGroupInfo);
        m_rightScoreNode.InitDanceGroupInfo(CatWalkBattleData.RightDanceGroupInfo);
        // 队员
        m_leftScoreNode.InitMemberInfo(CatWalkBattleData.LeftPlayerInfo);
        m_rightScoreNode.InitMemberInfo(CatWalkBattleData.RightPlayerInfo);
    }

    private void OnMessangerAllEnd()
    {
        // The praise panel is hidden only when an end result panel exists to take its place.
        if (null != m_endResult)
        {
            if (null != m_PraiseUIControl)
            {
                m_PraiseUIControl.OnHideUI();
            }

            m_endResult.gameObject.SetActive(true);
            m_endResult.InitCurRoundResult();
        }
    }

    private void OnMessangerShowCutSceneSwitching()
    {
        StartCoroutine(ShowCutSceneSwitching());
    }

    /// <summary>
    /// First phase: put every node at the origin, restart the VS animation with the current round
    /// number, and disable the score panel.
    /// </summary>
    private IEnumerator ShowCutSceneSwitching()
    {
        for (int i = 0; i < m_CutSceneNode.Length; i++)
        {
            if (null != m_CutSceneNode[i])
            {
                // A null entry is logged and skipped, so one missing node does not stop the others
                // from moving.
                m_CutSceneNode[i].localPosition = Vector3.zero;
            }
            else
            {
                Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_CutSceneNode[i] == null, i = " + i);
            }
        }

        if (null != m_CatWalkPKUI_CutScene)
        {
            // Resetting before playing makes the tweens start from their from values each round,
            // not from where the last switch ended.
            m_CatWalkPKUI_CutScene.ResetAni();
            m_CatWalkPKUI_CutScene.SetCurRound(CatWalkBattleData.RoundCount);
            m_CatWalkPKUI_CutScene.PlayAni();
        }

        if (null != m_panelScoreNode)
        {
            m_panelScoreNode.enabled = false;
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_ObjScoreNode == null 1");
        }

        // The nodes and the score panel are restored only after this fixed five-second wait.
        yield return new WaitForSeconds(5f);

        for (int i = 0; i < m_CutSceneNode.Length; i++)
        {
            if (null != m_CutSceneNode[i])
            {
                m_CutSceneNode[i].localPosition = m_OriPKObjPos;
            }
            else
            {
                Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_CutSceneNode[i] == null, i = " + i);
            }
        }

        if (null != m_panelScoreNode)
        {
            m_panelScoreNode.enabled = true;
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_ObjScoreNode == null 2");
        }

        // The end of the switch is signalled only after the layout is restored.
        Messenger.Broadcast("CATWALK_ROUNDSWITCH_END");

        // 开始显示点赞界面
        bool isDancing = (CommonLogicData.MainPlayerID == CatWalkBattleData.LeftPlayerID);
        isDancing |= CommonLogicData.MainPlayerID == CatWalkBattleData.RightPlayerID;

        if (null != m_PraiseUIControl)
        {
            m_PraiseUIControl.OnInitUI(!isDancing);
        }
    }

    private void OnMessangerShowFacialBtn()
    {
        if (null != m_ObjFacialBtn)
        {
            m_ObjFacialBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Each click flips the list's active state.
    /// </summary>
    private void OnClickOpenFacialList()
    {
        m_ObjFacialExpressions.SetActive(!m_ObjFacialExpressions.activeSelf);
    }

    private void OnMessangerTurnCameraToBlack()
    {
        // Play(true) runs the fade forward; OnMessangerTurnCameraToLight plays it in reverse with
        // false.
        m_TweenCameraBlack.Play(true);
    }

    private void OnMessangerTurnCameraToLight()
    {
        m_TweenCameraBlack.Play(false);
    }

    /// <summary>
    /// Only the left score node is refreshed by this event; a missing node is logged.
    /// </summary>
    private void OnMessengerRefreshScore()
    {
        if (null != m_leftScoreNode)
        {
            m_leftScoreNode.RefreshMemberScore();
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Control OnMessengerRefreshScore, m_leftScoreNode can not be null.");
        }
    }

    /// <summary>
    /// Holds the latest round-score message until ShowRoundResult hands it to the result panel and
    /// clears it.
    /// </summary>
    private GameMsg_S2C_TShow_NotifyRoundScore m_tempRoundScore = null;
    private void OnCatWalkNotifyRoundScore(GameMsgBase msg)
    {
        // An "as" cast gives null for another message type.
        m_tempRoundScore = msg as GameMsg_S2C_TShow_NotifyRoundScore;

        // The stored message is replaced whatever its round, but flags and panels change only when
        // it matches RoundCount. For example, RoundCount 2 with a round-1 message changes nothing
        // else.
        if (CatWalkBattleData.RoundCount == m_tempRoundScore.m_nCurrentRound)
        {
            // Score-side half of the handshake. If the show request came first, or the player is
            // join-waiting, both flags are cleared and the display starts now; otherwise
            // m_hasRoundScore stays true for OnMessengerShowRoundResult.
            m_hasRoundScore = true;
            if (m_isWaittingRoundResult || CatWalkBattleData.IsInJoinWaitting)
            {
                m_hasRoundScore = false;
                m_isWaittingRoundResult = false;

                // Started by name, so it can be stopped with StopCoroutine using the same string.
                StartCoroutine("StartShowRoundResult");
            }

            // 隐藏点赞界面
            if (null != m_PraiseUIControl)
            {
                m_PraiseUIControl.OnHideUI();
            }
        }
    }
    
 

    private void OnCatWalkEndFighting(GameMsgBase msg)
    {

        // Team scores refresh only for the sides that hold group info.
        if (false == m_leftScoreNode.IsGroupEmpty)
        {
            m_leftScoreNode.RefreshTeamScore();
        }
        if (false == m_rightScoreNode.IsGroupEmpty)
        {
            m_rightScoreNode.RefreshTeamScore();
        }
    }

    #region 点赞

    /// <summary>
    /// 点赞结果
    /// </summary>
    /// <param name="msg"></param>
    private void OnPraiseResult(GameMsgBase msg)
    {
        // Praise results outside the PK room are dropped before any node is touched.
        if (false == CatWalkBattleData.IsInPKRoom())
        {
            return;
        }

        if(null != m_leftScoreNode && null != m_rightScoreNode)
        {
            m_leftScoreNode.RefreshMemberScore();
            m_rightScoreNode.RefreshMemberScore();
        }

        if (null != m_PraiseUIControl)
        {
            m_PraiseUIControl.OnPraiseResult(msg);
        }
    }

    private void OnCallPraiseResult(GameMsgBase msg)
    {
        if (false == CatWalkBattleData.IsInPKRoom())
        {
            return;
        }

        if (null != m_PraiseUIControl)
        {
            m_PraiseUIControl.OnCallPraiseResult(msg);
        }
    }

    #endregion

    #region 回合结果

    private void OnMessengerShowRoundResult()
    {
        // Show-side half of the handshake. If the score has already arrived, both flags are
        // cleared and the display starts; otherwise the waiting flag lets
        // OnCatWalkNotifyRoundScore start it.
        m_isWaittingRoundResult = true;
        if (m_hasRoundScore)
        {
            m_hasRoundScore = false;
            m_isWaittingRoundResult = false;

            StartCoroutine("StartShowRoundResult");
        }
        
    }

    /// <summary>
    /// When join-waiting, no panel is shown and only the join-result hide is broadcast. Otherwise
    /// the result shows for ten seconds, hides, and then the round-result hide is broadcast.
    /// </summary>
    private IEnumerator StartShowRoundResult()
    {
        if (false == CatWalkBattleData.IsInJoinWaitting)
        {
            ShowRoundResult();      // 显示
            yield return new WaitForSeconds(10f);
            HideRoundResult();      // 关闭
        }
        // IsInJoinWaitting is read again after the wait, so a state change during the ten seconds
        // decides which hide is broadcast.
        if (CatWalkBattleData.IsInJoinWaitting)
        {   // 停住回合结果界面，让加入界面关闭
            Messenger.Broadcast("CATWALK_PK_JOIN_RESULT_HIDE");
        }
        else
        {
            Messenger.Broadcast("CATWALK_PK_ROUND_RESULT_HIDE");
        }
        
    }

    

    private void ShowRoundResult()
    {
        if (null != m_curRoundResult)
        {
            m_curRoundResult.gameObject.SetActive(true);
            // The message is cleared after hand-off, so a given score message is shown at most
            // once. It is not cleared when the panel is missing.
            m_curRoundResult.ShowPKResult(m_tempRoundScore);

            m_tempRoundScore = null;
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Control OnMessengerShowRoundResult, m_curRoundResult can not be null");
        }

        // The score panel stays disabled while the result is up; HideRoundResult enables it again.
        if (null != m_panelScoreNode)
        {
            m_panelScoreNode.enabled = false;
        }
    }

    private void HideRoundResult()
    {
        if (null != m_curRoundResult)
        {
            // The result's resources are released before its object is deactivated.
            m_curRoundResult.ReleasePKResult();
            m_curRoundResult.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Control OnMessengerShowRoundResult, m_curRoundResult can not be null");
        }

        if (null != m_panelScoreNode)
        {
            m_panelScoreNode.enabled = true;
        }
    }

    #endregion

    #region 事件监听

    /// <summary>
    /// Round-result handshake flags; both are false between rounds once a result has started.
    /// </summary>
    private bool m_isWaittingRoundResult = false;
    private bool m_hasRoundScore = false;

    #endregion

    /// <summary>
    /// Order: release end-result textures, make the main player visible, release the scene, notify
    /// the server, switch scene or enter the backroom, clear the battle data, hide the window.
    /// </summary>
    private void OnClickLeave()
    {
        if (null != m_endResult)
        {
            m_endResult.ReleaseCurRoundResult();
        }
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (null != mainPlayer)
        {
            mainPlayer.IsToShow = true;
        }
        if (null != CSceneBehaviour.Current)
        {
            CatWalkScene gtCatWalkScene = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
            if (null != gtCatWalkScene)
            {
                gtCatWalkScene.OnReleaseScene();
            }
            else
            {
                Debug.LogError("CatWalkPKUI_Result OnClickLeave,gtCatWalkScene can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Result OnClickLeave,CSceneBehaviour.Current can not be null.");
        }

        // ExitFighting goes out only before a result exists. With a result the server is asked for
        // the backroom instead; without one the client switches to the main catwalk scene itself.
        if (false == CatWalkBattleData.HasResult)
        {
            GameMsg_S2C_TShow_ExitFighting c2sRequestRelax = new GameMsg_S2C_TShow_ExitFighting();
            NetworkMgr.SendMsg(c2sRequestRelax);
        }

        if (CatWalkBattleData.HasResult)
        {   // 如果不是以欢聚值奖励的退出，则在退出的时候不出发回返回后台的消息
            GameMsg_C2S_TShow_EnterBackroom request = new GameMsg_C2S_TShow_EnterBackroom();
            NetworkMgr.SendMsg(request);
        }
        else
            SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());

        // The battle data is cleared only after the HasResult checks above, which read it.
        CatWalkStageTempoModeManage.Instance.ReleaseCatWalkStageInfo();
        CatWalkBattleData.ReleaseCatWalkBattleData();

        UIMgr.HideUI(UIFlag.ui_catwalkpk);
    }

}
