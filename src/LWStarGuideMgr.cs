/*
 * Drives a step-by-step guide whose current step lives in LWStarData. Configured steps are mapped
 * to FunctionGuideDock instances through a dictionary built on first use, and scene objects attach
 * their arrow and corner transforms to a step's dock with AttachTransform. ShowGuide detaches the
 * shared function guide, then shows either an NPC dialog or the step's dock with the step's tip
 * text. OnGuideContinue and FinishGuide move LWStarData to the next step and show it, and
 * OnGuideStop detaches the guide. In review mode, steps listed in the extra data also broadcast a
 * close-button message.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;



/// <summary>
/// Pairs a guide step with an arrow and a transform array, matching the arguments AttachTransform
/// takes.
/// </summary>
[Serializable]
public class LWStarGuideSectionGroup
{
    public ELWStarGuideStep m_GuideStep;
    public Transform m_GuideArrow;
    public Transform[] m_GuideTL_BR;
}




public class LWStarGuideMgr
    : MonoBehaviour , IFunctionHandler
{
    #region Serializable Class

    [Serializable]
    private class LWStarGuide
    {
        [SerializeField]
        private ELWStarGuideStep        m_Step;
        [SerializeField]
        private FunctionGuideDock       m_Dock;

        #region Properties
        public ELWStarGuideStep Step
        {
            get { return m_Step; }
        }

        public FunctionGuideDock Dock
        {
            get { return m_Dock; }
        }
        #endregion

    }

    [Serializable]
    private class LWStarGuideExtraData
    {
        public ELWStarGuideStep m_Step;
        public Vector3 m_GuideCloseBtnPos = Vector3.zero;
    }

    #endregion

    #region Variables

    [SerializeField]
    private LWStarGuide[]               m_GuideStepArr;
    [SerializeField]
    private LWStarGuideExtraData[]      m_GuideExtraDataArr;
  
    private Dictionary<ELWStarGuideStep,FunctionGuideDock>   m_GuideDict;
    private Dictionary<ELWStarGuideStep, Vector3>            m_GuideExtraDataDict;

   #endregion

   #region Properties
    /// <summary>
    /// Built on first access from m_GuideStepArr; when a step is listed twice, the first dock is
    /// kept and the repeat is logged.
    /// </summary>
    private Dictionary<ELWStarGuideStep, FunctionGuideDock> GuideDict
    {
        get
        {
            if (m_GuideDict == null)
            {
                m_GuideDict = new Dictionary<ELWStarGuideStep, FunctionGuideDock>();
                for (int iLp = 0; iLp < m_GuideStepArr.Length; ++iLp)
                {
                    if (!m_GuideDict.ContainsKey(m_GuideStepArr[iLp].Step))
                    {
                        m_GuideDict.Add(m_GuideStepArr[iLp].Step, m_GuideStepArr[iLp].Dock);
                    }
                    else
                    {
                        Debug.LogError("LWStarGuideMgr has exit ELWStarGuideStep:" + m_GuideStepArr[iLp].Step);
                    }
                }

            }
            return m_GuideDict;
        }
    }

    private Dictionary<ELWStarGuideStep, Vector3> GuideExtraDataDict
    {
        get 
        {
            // Rebuilt whenever it is missing or empty, so an empty configuration is scanned again
            // on every access.
            if (m_GuideExtraDataDict == null || m_GuideExtraDataDict.Count == 0)
            {
                m_GuideExtraDataDict = new Dictionary<ELWStarGuideStep, Vector3>();
                if (m_GuideExtraDataArr != null && m_GuideExtraDataArr.Length > 0)
                {
                    for (int iLp = 0; iLp < m_GuideExtraDataArr.Length; ++iLp)
                    {
                        if (!m_GuideExtraDataDict.ContainsKey(m_GuideExtraDataArr[iLp].m_Step))
                        {
                            m_GuideExtraDataDict.Add(m_GuideExtraDataArr[iLp].m_Step, m_GuideExtraDataArr[iLp].m_GuideCloseBtnPos);
                        }
                        else
                        {
                            Debug.LogError("LWStarGuideMgr has exit ELWStarGuideStep:" + m_GuideExtraDataArr[iLp].m_Step);
                        }
                    }
                }
            }

            return m_GuideExtraDataDict; 
        }
    }

    #endregion

    #region Public Methods
    

    public void OnGuideContinue()
    {
        // Before leaving a review step that has extra data, this sends true with a zero position,
        // the counterpart of the false-and-position message ShowGuide sent for that step.
        if(LWStarData.IsReViewGuide && GuideExtraDataDict.ContainsKey(LWStarData.CurrentGuideStep))
        {
            Messenger<bool, Vector3>.Broadcast("FUNCTIONGUIDE_SETCLOSEBTN", true, Vector3.zero);
        }
        
        LWStarData.NextGuide();
        ShowCurrentGuide();
    }
    
    /// <summary>
    /// Detaching removes the shared guide display, and review mode is switched off so later shows
    /// send no close-button messages.
    /// </summary>
    public void OnGuideStop()
    {
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        if (LWStarData.IsReViewGuide)
        {
            LWStarData.IsReViewGuide = false;
        }
    }

    public void AttachTransform(ELWStarGuideStep step, Transform transfArrow, Transform[] tl_br)
    {
        if (null == GuideDict || !GuideDict.ContainsKey(step))
        {
            return;
        }
 
        FunctionGuideDock dock = GuideDict[step];
        if (dock != null)
        {
            dock.m_TransGuideArrow = transfArrow;
            // Both corners are set only when at least two transforms are given, index 0 to
            // m_TransTL and index 1 to m_TransBR; a shorter array updates just the arrow.
            if (tl_br != null && tl_br.Length >= 2)
            {
                dock.m_TransTL = tl_br[0];
                dock.m_TransBR = tl_br[1];
            }
            
        }


    }

    public void ShowCurrentGuide()
    {
        ShowGuide(LWStarData.CurrentGuideStep);
    }

    public void FinishGuide(ELWStarGuideStep step)
    {
        // Only finishing the current step moves the guide on, so reports for other steps are
        // ignored.
        if (LWStarData.CurrentGuideStep == step)
        {
            OnGuideContinue();
        }
    }

   #endregion
   //------------------------------------------------------------------------------------------------------
   #region Private Methods
    public void ShowGuide(ELWStarGuideStep step)
    {
 
        // Whatever guide was showing is detached first, so only the requested step is displayed.
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();

        if (LWStarData.IsReViewGuide && GuideExtraDataDict.ContainsKey(step))
        {
            Messenger<bool, Vector3>.Broadcast("FUNCTIONGUIDE_SETCLOSEBTN", false, GuideExtraDataDict[step]);
        }

        // The tip key uses the step's numeric byte value; a step with value 3 reads
        // "LWStar_Guide_3".
        string strGuide = SystemTips.GetTipsContent("LWStar_Guide_" + ((byte)step).ToString());
        // Steps whose enum name starts with "Dialog" show as an NPC dialog and need no dock; a
        // step with no configured dock shows nothing.
        if (step.ToString().StartsWith("Dialog"))
        {
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_2", strGuide);
        }
        else 
        {
            FunctionGuideDock dock = null;
            if (null != GuideDict && GuideDict.ContainsKey(step))
            {
                dock = GuideDict[step];
            }

            if (dock != null)
            {
                // This manager is passed as the IFunctionHandler for the dock, along with whether
                // review mode is on.
                dock.ShowGuide(strGuide, LWStarData.IsReViewGuide, this);
            }                      
        }
    }


   #endregion

}
