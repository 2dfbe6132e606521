/*
 * Runs the star show sign-up tutorial by mapping each guide step to a FunctionGuideDock taken from
 * an inspector array. BuildGuideDic must run before AttachCamera, AttachTransform or ShowGuide can
 * find a dock; until then they do nothing. The current step lives in StarShowSignInfoData:
 * ShowCurrentGuide displays it, FinishiGuide and DialogGuideContinue advance it only when the step
 * fits, and OnGuideContinue moves to the next step and shows it. Before each step is shown,
 * highlight toggles are broadcast that StarShowSignUI_JoinInfo.ShowGuideSprite and other listeners
 * react to.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class StarShowSignUpGuideMgr : MonoBehaviour, IFunctionHandler
{
    [System.Serializable]
    private class StarShowGuide
    {
        [SerializeField]
        private EStarShowSignUpGuideStep m_Step;
        [SerializeField]
        private FunctionGuideDock m_Dock;

        public EStarShowSignUpGuideStep Step
        {
            get
            {
                return m_Step;
            }
        }

        public FunctionGuideDock Dock
        {
            get
            {
                return m_Dock;
            }
        }
    }

    [SerializeField]
    private StarShowGuide[] mGuideArr;

    private Dictionary<EStarShowSignUpGuideStep, FunctionGuideDock> mGuideDic;

    /// <summary>
    /// Reuses the dictionary by clearing it, so a rebuild reflects only the current array. A
    /// repeated step keeps its first dock and logs the later one; a null array leaves the
    /// dictionary as it was.
    /// </summary>
    public void BuildGuideDic()
    {
        if (mGuideArr != null)
        {
            if (mGuideDic == null)
            {
                mGuideDic = new Dictionary<EStarShowSignUpGuideStep, FunctionGuideDock>();
            }
            else
            {
                mGuideDic.Clear();
            }

            for (int i = 0; i < mGuideArr.Length; i++)
            {
                if (!mGuideDic.ContainsKey(mGuideArr[i].Step))
                {
                    mGuideDic.Add(mGuideArr[i].Step, mGuideArr[i].Dock);
                }
                else
                {
                    Debug.LogError("StarShowSignUpGuideMgr has exit EStarShowSignIpGuideStep:" + mGuideArr[i].Step);
                }
            }
        }
    }

    /// <summary>
    /// Points a step's dock at the camera it should use; unknown steps and null docks are skipped.
    /// </summary>
    public void AttachCamera(EStarShowSignUpGuideStep step, Camera ca)
    {
        if (mGuideDic != null && mGuideDic.ContainsKey(step))
        {
            FunctionGuideDock dock = mGuideDic[step];
            if (dock != null)
            {
                dock.m_Camera = ca;
            }
        }
    }

    public void ShowCurrentGuide()
    {
        ShowGuide(StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep);
    }

    /// <summary>
    /// Steps other than the current one are ignored, so a click tied to an already finished step
    /// cannot skip ahead.
    /// </summary>
    public void FinishiGuide(EStarShowSignUpGuideStep step)
    {
        if (StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep == step)
        {
            OnGuideContinue();
        }
    }

    public void OnGuideContinue()
    {
        StarShowSignInfoData.NextSignUpGuide();
        ShowGuide(StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep);
    }

    public void OnGuideStop()
    {
    }

    /// <summary>
    /// transTL_BR is used only when it has exactly two entries: index 0 becomes the top-left corner
    /// and index 1 the bottom-right.
    /// </summary>
    public void AttachTransform(EStarShowSignUpGuideStep step, Transform transf, Transform[] transTL_BR)
    {
        if (mGuideDic != null && mGuideDic.ContainsKey(step))
        {
            FunctionGuideDock dock = mGuideDic[step];
            if (dock != null)
            {
                dock.m_TransGuideArrow = transf;
                if (transTL_BR != null && transTL_BR.Length == 2)
                {
                    dock.m_TransTL = transTL_BR[0];
                    dock.m_TransBR = transTL_BR[1];
                }
            }
        }
    }

    /// <summary>
    /// Advances only dialog steps, recognised by their enum name starting with Dialog.
    /// </summary>
    public void DialogGuideContinue()
    {
        if (StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep.ToString().StartsWith("Dialog"))
        {
            OnGuideContinue();
        }
    }

    /// <summary>
    /// The extra conditions fire first, then the shared function guide is detached so the previous
    /// arrow does not stay. The tips key is built from the step name, e.g. SelectHair reads
    /// StarShowSignUp_Guide_SelectHair. Dialog steps go to the guide dialog with no listener
    /// required; other steps show on their dock with this manager as handler, and a step with no
    /// dock shows nothing.
    /// </summary>
    private void ShowGuide(EStarShowSignUpGuideStep step)
    {
        HandleExtraCondition(step);
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        string tips = SystemTips.GetTipsContent("StarShowSignUp_Guide_" + step.ToString());
        if (step.ToString().StartsWith("Dialog"))
        {
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_2", tips, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            FunctionGuideDock dock = GetGuide(step);
            if (dock != null)
            {
                dock.ShowGuide(tips, false, this);
            }
        }
    }

    private FunctionGuideDock GetGuide(EStarShowSignUpGuideStep step)
    {
        if (mGuideDic != null && mGuideDic.ContainsKey(step))
        {
            return mGuideDic[step];
        }
        return null;
    }

    /// <summary>
    /// Each check is separate, so PointSliderBtn both enables the slider guide and hides frame 3.
    /// Across the tutorial, frame 0 is shown at DialogPointPopularity and hidden at
    /// DialogPopularityEncourage, frame 1 is shown at RankFirst and swapped for frame 2 at
    /// MyPrevious, and frame 2 is hidden at DialogScoreChange.
    /// </summary>
    private void HandleExtraCondition(EStarShowSignUpGuideStep step)
    {
        if (step == EStarShowSignUpGuideStep.PointSliderBtn)
        {
            Messenger<bool>.Broadcast("STARSHOWGUIDE_SLIDER", true);
        }
        if (step == EStarShowSignUpGuideStep.DialogPointPopularity_StarShowCtrl)
        {
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 0, true);
        }
        if (step == EStarShowSignUpGuideStep.DialogPopularityEncourage_StarShowCtrl)
        {
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 0, false);
        }
        if (step == EStarShowSignUpGuideStep.RankFirst_StarShowCtrl)
        {
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 1, true);
        }
        if (step == EStarShowSignUpGuideStep.MyPrevious_StarShowCtrl)
        {
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 1, false);
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 2, true);
        }
        if (step == EStarShowSignUpGuideStep.DialogScoreChange_StarShowCtrl)
        {
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 2, false);
        }
        // Id 3 is shown during the select steps and hidden again on the point steps below.
        if (step == EStarShowSignUpGuideStep.SelectHair || step == EStarShowSignUpGuideStep.SelectJacket ||
            step == EStarShowSignUpGuideStep.SelectPants || step == EStarShowSignUpGuideStep.SelectJewelry)
        {
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 3, true);
        }
        if (step == EStarShowSignUpGuideStep.PointJacketBtn || step == EStarShowSignUpGuideStep.PointPantsBtn ||
            step == EStarShowSignUpGuideStep.PointJewelryBtn || step == EStarShowSignUpGuideStep.PointSliderBtn ||
            step == EStarShowSignUpGuideStep.PointSaveBtn)
        {
            Messenger<int, bool>.Broadcast("STARSHOWGUIDE_SHOWPOPULARITY", 3, false);
        }
    }
}
