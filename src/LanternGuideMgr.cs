/*
 * Runs the step-by-step lantern tutorial; the current step lives in LanternData. Each small step
 * maps to a FunctionGuideDock configured in the inspector. ShowGuide detaches any previous guide
 * and shows the step's tip on its dock, except for steps whose names start with "Dialog". It then
 * broadcasts the step. Other code attaches arrow transforms and cameras per step, reports the
 * stage camera direction, and calls FinishedGuide or Go2PrevGuide to move through the steps. For
 * the SingleChooseLv step, the dock can be moved over the player's best stage by projecting that
 * stage through the scene camera into UI space.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common.Messengers;

public class LanternGuideMgr : MonoBehaviour, IFunctionHandler
{

    [System.Serializable]
    public class LanternGuide
    {
        public LanternGuideSmallStep m_GuideSmallStep;
        public FunctionGuideDock m_Dock;
    }

    [SerializeField]
    private LanternGuideMgr.LanternGuide[] m_GuideArr;

    /// <summary>
    /// The lookup is built from m_GuideArr on the first GetDock call. If a step appears twice, the
    /// first entry wins.
    /// </summary>
    private Dictionary<LanternGuideSmallStep, FunctionGuideDock> m_GuideDockDic;

    private Transform m_TransBestStage;

    private Camera m_SceneCamera;

    /// <summary>
    /// Set by RefreshStageCameraDir and compared in IsNeedShowStageGuide against the camera
    /// direction of the best stage.
    /// </summary>
    private int m_StageCameraDir;

    public void ShowCurrentGuide(ELanternGuideBigStep bigStep)
    {
        LanternData.SetGuide(bigStep);
        ShowCurrentGuide();
    }

    public void ShowCurrentGuide()
    {
        ShowGuide(LanternData.CurentGuideSmallStep);
    }

    public void ShowTargetGuide(LanternGuideSmallStep step)
    {
        ShowGuide(step);
    }

    public void OnGuideContinue()
    {
        // When Go2NextGuide returns false there is no further step, so the guide overlay is
        // removed.
        if (LanternData.Go2NextGuide())
        {
            ShowGuide(LanternData.CurentGuideSmallStep);
        }
        else
        {
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        }
    }

    public void OnGuideStop()
    {
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    public void Go2PrevGuide(LanternGuideSmallStep step)
    {
        // The tutorial steps back only if the caller's step is the current one, so calls from
        // stale steps are ignored; FinishedGuide uses the same check.
        if (LanternData.CurentGuideSmallStep == step)
        {
            LanternData.Go2PrevGuide();
            ShowGuide(LanternData.CurentGuideSmallStep);
        }
    }

    public void AttachTransform(LanternGuideSmallStep step, Transform transform, Transform[] tl_br)
    {
        FunctionGuideDock guideDock = GetDock(step);
        if (guideDock != null)
        {
            guideDock.m_TransGuideArrow = transform;

            // The corners are set only when exactly two transforms are given: index 0 becomes TL
            // and index 1 becomes BR.
            if (tl_br != null && tl_br.Length == 2)
            {
                guideDock.m_TransTL = tl_br[0];
                guideDock.m_TransBR = tl_br[1];
            }
        }
    }

    public void AttachCamera(LanternGuideSmallStep step, Camera ca)
    {
        FunctionGuideDock guideDock = GetDock(step);
        if (guideDock != null)
        {
            guideDock.m_Camera = ca;
        }
    }

    public void FinishedGuide(LanternGuideSmallStep step)
    {
        if (LanternData.CurentGuideSmallStep == step)
        {
            OnGuideContinue();
        }
    }

    public void RefreshStageCameraDir(int cameraDir)
    {
        m_StageCameraDir = cameraDir;
    }

    private void ShowGuide(LanternGuideSmallStep step)
    {
        // The previous guide is detached first so at most one guide shows at a time.
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();

        // The tip key is the step name with a prefix; for example, SingleChooseLv becomes
        // "LanternGuide_SingleChooseLv".
        string tip = SystemTips.GetTipsContent("LanternGuide_" + step.ToString());

        //大部分剧情对话都是在ShowCurrentGuide接口触发的。
        //如果没有特殊需求，还是推荐用这个接口，省去剧情对话的逻辑。 
        if (!step.ToString().StartsWith("Dialog"))
        {
            // Dialog steps and steps without a dock show nothing here, but the broadcast below
            // still fires for them.
            FunctionGuideDock guideDock = GetDock(step);
            if(guideDock != null)
            {
                // The dock is moved over the best stage only for SingleChooseLv, and only when
                // IsNeedShowStageGuide agrees.
                if (  step == LanternGuideSmallStep.SingleChooseLv && IsNeedShowStageGuide())
                {
                    RefreshStageGuideDock(guideDock);
                }

                guideDock.ShowGuide(tip, false, this);
            }
        }

        //下一步引导
        Messenger<LanternGuideSmallStep>.Broadcast("LANTERN_GUIDE_ONGUIDE_STEP", step);
    }

    public FunctionGuideDock GetDock(LanternGuideSmallStep step)
    {
        BuildDic();

        FunctionGuideDock guideDock = null;
        m_GuideDockDic.TryGetValue(step, out guideDock);

        return guideDock;
    }

    private void BuildDic()
    {
        // The lookup is built once, so later changes to m_GuideArr are not reflected.
        if(m_GuideDockDic == null)
        {
            m_GuideDockDic = new Dictionary<LanternGuideSmallStep, FunctionGuideDock>();

            if(m_GuideArr != null)
            {
                for(int i=0; i<m_GuideArr.Length; i++)
                {
                    if(!m_GuideDockDic.ContainsKey(m_GuideArr[i].m_GuideSmallStep))
                    {
                        m_GuideDockDic.Add(m_GuideArr[i].m_GuideSmallStep, m_GuideArr[i].m_Dock);
                    }
                }
            }

        }
    }

    private bool IsNeedShowStageGuide()
    {
        bool bNeed = false;
        // Both conditions must hold: the chosen zone equals the best zone, and the current stage
        // camera direction equals the best stage's direction.
        if (LanternData.m_MyBestZone != LanternData.m_ChoosedZone)
        {
            bNeed = false;
        }
        else
        {
            bNeed = m_StageCameraDir == LanternData.GetCameraDirection(LanternData.m_MyBestStage);
        }

        return bNeed;
    }

    private void RefreshStageGuideDock(FunctionGuideDock guideDock)
    {
        RefreshStageGuideArrow(guideDock);

        //刷新自己灯箱所在场地的位置
        CSceneBehaviour curScene = CSceneBehaviour.Current;
        if (curScene == null)
        {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock curScene can not be null");
        }
        else
        {
            // The best stage transform and the scene camera are looked up once and then cached for
            // later calls.
            if (m_TransBestStage == null)
            {
                LanternScene lanternScene = curScene.GetComponent<LanternScene>();
                if (lanternScene == null)
                {
                    Debug.LogError("LanternWorldGuide.RefreshStageGuideDock lanternScene can not be null");
                }
                else
                {
                    m_TransBestStage = lanternScene.GetGuideTrans(LanternData.m_MyBestStage);
                }
            }

            if (m_SceneCamera == null)
            {
                if(curScene != null)
                {
                    ISceneCamera sceneCamera = curScene.CameraControl;
                    if (sceneCamera != null)
                    {
                        m_SceneCamera = sceneCamera.TargetCamera;
                    }
                }
            }
        }
        if (m_SceneCamera == null)
        {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock m_SceneCamera can not be null");
            return;
        }
        if (m_TransBestStage == null)
        {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock m_TransFirstStage can not be null");
            return;
        }
        if (guideDock == null)
        {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock m_LanternWolrdGuideFirstStage can not be null");
            return;
        }
        Camera uiCamera = guideDock.m_Camera;
        if (uiCamera == null)
        {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock uiCamera can not be null");
            return;
        }

        // The dock's original local z is saved so only its x and y follow the stage.
        float newZ = guideDock.transform.localPosition.z;
        Vector3 screenPos = m_SceneCamera.WorldToScreenPoint(m_TransBestStage.position);
        // Z is set to 0 so only the screen x and y pass into the UI camera conversion; the dock's
        // depth is restored from newZ afterwards.
        screenPos.z = 0f;//保持UI和屏幕显示地位置数据一致

        Vector3 uiWorldPos = uiCamera.ScreenToWorldPoint(screenPos);                  //UI 的世界不是3D世界， 显示的位置指定是屏幕位置， 但是由于我们的屏幕和分辨率之间的缩放， 导致屏幕的位置是不同的， 所以在这里是直接等于是相对于UI屏幕位置。 

        // The world position is set first, then the local z is overwritten, which keeps the
        // UI-space x and y while preserving the depth.
        guideDock.transform.position = uiWorldPos;
        Vector3 guideDockLocalPos = guideDock.transform.localPosition;
        guideDockLocalPos.z = newZ;
        guideDock.transform.localPosition = guideDockLocalPos;
    }

    private void RefreshStageGuideArrow(FunctionGuideDock guideDock)
    {
        GuideArrowDir dir = GuideArrowDir.None;

        // The stage number modulo 6 picks the arrow direction. For example, stage 7 gives 1, which
        // is R2L; stage 11 gives 5, which is L2R; remainder 3 or 4 gives T2B.
        switch(LanternData.m_MyBestStage % 6)
        {
            case 1:
            case 2:
                {
                    dir = GuideArrowDir.R2L;
                    break;
                }
            case 0:
            case 5:
                {
                    dir = GuideArrowDir.L2R;
                    break;
                }
            default:
                {
                    dir = GuideArrowDir.T2B;
                    break;
                }
        }

        if(guideDock != null)
        {
            guideDock.m_ArrowDir = dir;
        }
    }
}
