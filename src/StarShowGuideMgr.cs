using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.StarShow;

/// <summary>
/// Drives the star show guide on one of its windows: each step maps to a dock from the inspector
/// array, and StarShowData keeps the current step. Dialog steps show the guide NPC's dialog and go
/// on when it is closed; the other steps point at their dock.
/// </summary>
public class StarShowGuideMgr : MonoBehaviour, IFunctionHandler
{
    [System.Serializable]
    private class StarShowGuide
    {
        [SerializeField]
        private StarShowGuideStep m_Step;
        [SerializeField]
        private FunctionGuideDock m_Dock;

        public StarShowGuideStep Step
        {
            get { return m_Step; }
        }

        public FunctionGuideDock Dock
        {
            get { return m_Dock; }
        }
    }

    [SerializeField]
    private StarShowGuide[] m_GuideArr;

    private Dictionary<StarShowGuideStep, FunctionGuideDock> m_GuideDic;

    /// <summary>
    /// Must run before a guide is shown, or GetGuide finds no dock. A repeated step keeps its first
    /// dock.
    /// </summary>
    public void BuildeDic()
    {
        if (m_GuideArr != null)
        {
            if (m_GuideDic == null)
            {
                m_GuideDic = new Dictionary<StarShowGuideStep, FunctionGuideDock>();
            }
            else
            {
                m_GuideDic.Clear();
            }

            for (int i = 0; i < m_GuideArr.Length; i++)
            {
                if (m_GuideArr[i] != null && !m_GuideDic.ContainsKey(m_GuideArr[i].Step))
                {
                    m_GuideDic.Add(m_GuideArr[i].Step, m_GuideArr[i].Dock);
                }
            }
        }
    }

    public void AddHideGuideDialogListener()
    {
        // "NewGuide_ShowGuideArrow" tells that the guide dialog has been closed.
        Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    public void RemoveHideGuideDialogListener()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    private void OnHideGuideDialog()
    {
        if (StarShowData.IsGuidingDialog(StarShowData.CurGuideStep))
        {
            OnGuideContinue();
        }
    }

    public void OnGuideContinue()
    {
        StarShowData.GoToNextGuide();
        ShowCurGuide();
    }

    public void OnGuideStop()
    {
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    public void ShowCurGuide()
    {
        ShowGuide(StarShowData.CurGuideStep);
    }

    /// <summary>
    /// Advances only when the finished step is the current one, so stale or repeated calls do
    /// nothing.
    /// </summary>
    public void FinishiGuide(StarShowGuideStep step)
    {
        if (StarShowData.CurGuideStep == step)
        {
            OnGuideContinue();
        }
    }

    public void RevertGuide(StarShowGuideStep step)
    {
        StarShowData.TryRevertGuide(step);
        ShowCurGuide();
    }

    /// <summary>
    /// Opening a tab finishes the step that asks for that tab.
    /// </summary>
    public void SwitchTab(StarShowTabType tabType)
    {
        if (tabType == StarShowTabType.Agent)
        {
            FinishiGuide(StarShowGuideStep.TabAgent);
        }
        else if (tabType == StarShowTabType.Announce)
        {
            FinishiGuide(StarShowGuideStep.TabAnn);
        }
    }

    public FunctionGuideDock GetGuide(StarShowGuideStep step)
    {
        if (m_GuideDic != null && m_GuideDic.ContainsKey(step))
        {
            return m_GuideDic[step];
        }
        return null;
    }

    /// <summary>
    /// The previous dock is detached first, so only one guide is shown at a time; a step with no
    /// dock on this window shows nothing.
    /// </summary>
    private void ShowGuide(StarShowGuideStep step)
    {
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        string tips = StarShowData.GetGuideTips(step);
        if (StarShowData.IsGuidingDialog(step))
        {
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_2", tips, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            FunctionGuideDock dock = GetGuide(step);
            if (dock != null)
            {
                dock.ShowGuide(tips, false, this, null);
            }
        }
    }
}
