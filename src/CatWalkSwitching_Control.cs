/*
 * Drives a full-screen transition shown around the catwalk battle. Static entry points reach the
 * single instance registered in Awake. ShowOne turns on the camera objects and shows either the
 * percentage label (Normal type) or the two-team waiting panel (WaittingToBattle type).
 * SetProgress pushes a 0–100 value to the label and to every AnimationProgress, and HideOne turns
 * it all off again. IsCatWalkSwitchingPlaying lets other code ask whether the transition is still
 * running. OnClickLeave handles leaving the battle: it restores the main player, releases the
 * scene, messages the server, picks the next scene and clears the battle data.
 */
using UnityEngine;

using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;

using CatWalk = PrideLor.Client.Network.CatWalk;

public class CatWalkSwitching_Control : UIWnd
{
    #region UIParam
    /// <summary>
    /// Every entry is activated in ShowOne and deactivated in HideOne.
    /// </summary>
    [SerializeField]
    private GameObject[] m_CameraObject;

    [SerializeField]
    private UILabel m_txtProgress = null;
    /// <summary>
    /// Null slots are skipped everywhere. Each animation is initialised on show, reset by ShowOne
    /// and driven to the current percentage by SetProgress.
    /// </summary>
    [SerializeField]
    private AnimationProgress[] m_AniProgress = null;

    [SerializeField]
    private CatWalkSwitching_InWatting m_WaittingNode = null;
    #endregion UIParam

    /// <summary>
    /// Last value given to SetProgress, and 0 right after ShowOne. IsPlaying treats any value other
    /// than 100 as still running.
    /// </summary>
    private byte m_nCurProgress;
    /// <summary>
    /// Remembered so HideOne knows whether the waiting panel loaded logos that it must release.
    /// </summary>
    private CatWalkSwitchUIType m_eCurSwitchType;

    public override UIFlag UIID { get { return UIFlag.ui_catwalkswitching; } }

    #region UIProperty
    /// <summary>
    /// Example: at progress 60 this returns true without looking at the animations. At progress 100
    /// it returns true only while at least one non-null AnimationProgress still reports IsPlaying,
    /// so the transition counts as finished once the bar is at 100 and its animations have caught
    /// up.
    /// </summary>
    private bool IsPlaying
    {
        get 
        {
            bool bIsPlaying = false;
            if (m_nCurProgress == 100)
            {
                bIsPlaying = false;
                if (m_AniProgress != null)
                {
                    for (int nIndex = 0; nIndex < m_AniProgress.Length; nIndex++)
                    {
                        if ((m_AniProgress[nIndex] != null) && (m_AniProgress[nIndex].IsPlaying))
                        {
                            bIsPlaying = true;
                        }
                    }
                }
            }
            else
            {
                bIsPlaying = true;
            }
            return bIsPlaying;
        }
    }
    #endregion UIProperty

    /// <summary>
    /// The HasResult checks are read before ReleaseCatWalkBattleData is called. Without a result,
    /// the server is told the fight is broken off and the client switches to the main catwalk scene
    /// itself. With a result, only the enter-backroom request is sent and no local switch is
    /// started.
    /// </summary>
    private void OnClickLeave()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if(mainPlayer != null)
        {
            mainPlayer.IsToShow = true;
        }

        // A missing scene or CatWalkScene component only logs an error, and the rest of the leave
        // sequence still runs.
        if (CSceneBehaviour.Current != null)
        {
            CatWalkScene gtCatWalkScene = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
            if(gtCatWalkScene != null)
            {
                gtCatWalkScene.OnReleaseScene();
            }
            else
            {
                Debug.LogError("CatWalkSwitching_Control OnClickLeave,gtCatWalkScene can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkSwitching_Control OnClickLeave,CSceneBehaviour.Current can not be null.");
        }

        //发送中断战斗消息
        if (!CatWalkBattleData.HasResult)
        {
            CatWalk.GameMsg_S2C_TShow_ExitFighting gmseCatWalkExitFighting = new CatWalk.GameMsg_S2C_TShow_ExitFighting();
            NetworkMgr.SendMsg(gmseCatWalkExitFighting);
        }

        //切换场景
        ////比赛是否已经有结果
        if(CatWalkBattleData.HasResult)
        {
            CatWalk.GameMsg_C2S_TShow_EnterBackroom gmcsEnterBackroom = new CatWalk.GameMsg_C2S_TShow_EnterBackroom();
            NetworkMgr.SendMsg(gmcsEnterBackroom);
        }
        else
        {
            SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());
        }
        CatWalkStageTempoModeManage.Instance.ReleaseCatWalkStageInfo();
        CatWalkBattleData.ReleaseCatWalkBattleData();

        UIMgr.HideUI(UIFlag.ui_catwalkpk);
    }

    #region Control
    /// <summary>
    /// Set in Awake. While it is null, every static accessor does nothing or returns false, so
    /// calls made before the window has awoken are dropped.
    /// </summary>
    private static CatWalkSwitching_Control s_CatWalkSwitchingControl = null;
    public static bool IsCatWalkSwitchingPlaying
    {
        get
        {
            if (s_CatWalkSwitchingControl != null)
            {
                return s_CatWalkSwitchingControl.IsPlaying;
            }
            return false;
        }
    }

    /// <summary>
    /// HideOne runs before base.Awake so the cameras and waiting panel start switched off. At that
    /// point m_eCurSwitchType still holds the enum's default value.
    /// </summary>
    protected override void Awake()
    {
        s_CatWalkSwitchingControl = this;
        HideOne();
        base.Awake();
    }

    /// <summary>
    /// Every show re-initialises all animations before the base class shows the window.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if(m_AniProgress != null)
        {
            for (int nIndex = 0; nIndex < m_AniProgress.Length; nIndex++)
            {
                if (m_AniProgress[nIndex] != null)
                {
                    m_AniProgress[nIndex].InitAniProgress();
                }
            }
        }
        
        base.OnShowWnd(wndData);
    }

    
    public static void ShowSwitching(CatWalkSwitchUIType cwsuType)
    {
        if (s_CatWalkSwitchingControl != null)
        {
            s_CatWalkSwitchingControl.ShowOne(cwsuType);
        }
    }

    public static void HideSwitching()
    {
        if (s_CatWalkSwitchingControl != null)
        {
            s_CatWalkSwitchingControl.HideOne();
        }
    }

    public static void SetSwitchingProgress(byte nProgress)
    {
        if (s_CatWalkSwitchingControl != null)
        {
            s_CatWalkSwitchingControl.SetProgress(nProgress);
        }
    }
    
    private void ShowOne(CatWalkSwitchUIType cwsuType)
    {
        m_eCurSwitchType = cwsuType;
        // Progress restarts at 0, so IsPlaying reports true until SetProgress(100) arrives.
        m_nCurProgress = 0;
        ResetAnimationProgress();
        
        for (int nIndex = 0;nIndex < m_CameraObject.Length;nIndex++)
        {
            m_CameraObject[nIndex].SetActive(true);
        }

        // The percentage text is visible only for the Normal type.
        m_txtProgress.gameObject.SetActive(m_eCurSwitchType == CatWalkSwitchUIType.Normal);

        if (m_eCurSwitchType == CatWalkSwitchUIType.WaittingToBattle)
        {
            //等待界面
            m_WaittingNode.gameObject.SetActive(true);
            m_WaittingNode.InitWaittingUI();
            // Jumping straight to 100 means IsPlaying now depends only on the animations
            // finishing.
            SetProgress(100);
        }
        else
        {
            m_WaittingNode.gameObject.SetActive(false);
        }
    }

    private void HideOne()
    {
        // Only the waiting type loaded team logos, so only it releases them. The panel itself is
        // hidden whatever the type.
        if (m_eCurSwitchType == CatWalkSwitchUIType.WaittingToBattle)
        {
            m_WaittingNode.ReleaseWaittingUI();
        }

        m_WaittingNode.gameObject.SetActive(false);
        
        for (int nIndex = 0; nIndex < m_CameraObject.Length; nIndex++)
        {
            m_CameraObject[nIndex].SetActive(false);
        }
    }

    /// <summary>
    /// The label text is updated even while the label is hidden; for example, 45 becomes "45%".
    /// </summary>
    private void SetProgress(byte nProgress)
    {
        m_nCurProgress = nProgress;

        m_txtProgress.text = nProgress.ToString() + "%";

        SetAnimationProgress(nProgress);
    }

    private void SetAnimationProgress(byte nProgress)
    {
        if(m_AniProgress != null)
        {
            for (int nIndex = 0;nIndex < m_AniProgress.Length;nIndex++)
            {
                if (m_AniProgress[nIndex] != null)
                {
                    m_AniProgress[nIndex].PlayToProgress(nProgress);
                }
            }
        }
    }

    private void ResetAnimationProgress()
    {
        if (m_AniProgress != null)
        {
            for (int nIndex = 0; nIndex < m_AniProgress.Length; nIndex++)
            {
                if (m_AniProgress[nIndex] != null)
                {
                    m_AniProgress[nIndex].ResetProgress();
                }
            }
        }
    }
    #endregion Control
}
