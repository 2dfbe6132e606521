/*
 * Maps each bless-card guide step to the on-screen dock that shows its hint, and drives the guide
 * by showing the dock for BlessCardData's current step. BuildeDic must run first, because
 * GetBlessCardGuide finds nothing until the dictionary exists. After that, continue, revert and
 * finish requests all change the step held in BlessCardData and then redraw through ShowGuide.
 * ShowGuide always removes the previous hint before showing a new one. Reaching the Max step sends
 * the guide-finish request instead of showing a dock.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;


public class BlessCardGuideMgr : MonoBehaviour,IFunctionHandler 
{
	/// <summary>
	/// Inspector-editable pair that binds one guide step to the dock showing its hint.
	/// </summary>
	[System.Serializable]
	private class BlessCardGuide
	{
		[SerializeField]
		private BlessCardGuideStep m_GuideStep;
		[SerializeField]
		private FunctionGuideDock m_Dock;

		public BlessCardGuideStep GuideStep
		{
			get{ return m_GuideStep; }
		}

		public FunctionGuideDock Dock
		{
			get{ return m_Dock; }
		}
	}

	[SerializeField]
	private BlessCardGuide[] m_BlessCardGuideArr;
	/// <summary>
	/// Lookup built from m_BlessCardGuideArr by BuildeDic; stays null until that runs.
	/// </summary>
	private Dictionary<BlessCardGuideStep,FunctionGuideDock> m_GuideDic;

    public void AddHideGuideDialogListener()
    {
    }

    public void RemoveHideGuideDialogListener()
    {
    }

	/// <summary>
	/// Rebuilds the lookup from scratch, so calling it again drops earlier entries. Null array
	/// entries are skipped. If two entries share a step, the first is kept and the later ones only
	/// log a warning.
	/// </summary>
	public void BuildeDic()
	{
		if(null != m_BlessCardGuideArr)
		{
			BlessCardGuide bcGuide = null;
			BlessCardGuideStep step = BlessCardGuideStep.None;

			if(null == m_GuideDic)
			{
				m_GuideDic = new Dictionary<BlessCardGuideStep, FunctionGuideDock>();
			}
			else
			{
				m_GuideDic.Clear();
			}


			for(int i=0; i<m_BlessCardGuideArr.Length;i++)
			{
				bcGuide = m_BlessCardGuideArr[i];
				if(bcGuide != null)
				{
					step = bcGuide.GuideStep;
					if(!m_GuideDic.ContainsKey(step))
					{
						m_GuideDic.Add(step,bcGuide.Dock);
					}
					else
					{
						Debug.LogWarning("BlessCardGuideMgr.BuildeDic m_GuideDic contain key: "+step);
					}
				}
			}
		}

	}

    private void OnHideGuideDialog()
    {

    }

    /// <summary>
    /// Advances the step in BlessCardData before redrawing, so the hint shown is the one for the
    /// new step.
    /// </summary>
    public void OnGuideContinue()
    {       
        BlessCardData.GoToNextGuide();
		ShowGuide(BlessCardData.CurGuideStep);
    }

    public void OnGuideStop()
    {      
		DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    void SendGuideFinish()
    {
        // With no main player or no role attributes, this stays false and the finish request is
        // still sent.
        bool hasFinishGuide = false;
        if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
        {
            hasFinishGuide = CommonLogicData.MainPlayer.RoleAttr.HasFinishGuide(GuideType.BlessCard);
        }

        if (!hasFinishGuide)
        {                                                                     
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestGuideFinish() { mGuideType = (uint)GuideType.BlessCard });
            OnGuideStop();
        }
    }

    public void ShowCurGuide()
    {
        ShowGuide(BlessCardData.CurGuideStep);
    }

    public void RevertGuide(BlessCardGuideStep step)
	{
		BlessCardData.TryRevertGuide(step);
		ShowGuide(BlessCardData.CurGuideStep);
	}

	/// <summary>
	/// Acts only when step is the current one, so a late or repeated completion of an earlier step
	/// does not skip ahead.
	/// </summary>
	public void FinishiGuide(BlessCardGuideStep step)
	{
		if(BlessCardData.CurGuideStep == step)
		{
			OnGuideContinue();
		}
	}

	public void ShowGuide(BlessCardGuideStep step)
	{
		// Clears whatever hint is attached before any branch, so the Max step also ends with no
		// hint shown.
		DynamicPrefabMgr.Instance.FunctionGuide.Detach();

		string strTips = BlessCardData.GetGuideTips(step);

		if (step == BlessCardGuideStep.Max)
		{
			SendGuideFinish();
		}
		else
		{
			FunctionGuideDock dock = GetBlessCardGuide(step);
			if(null != dock)
			{
				// Passes itself as the handler, so the dock's guide reports back to this manager.
				dock.ShowGuide(strTips,false,this,null); 
			}
		}
	}

	/// <summary>
	/// Returns null when BuildeDic has not run or the step has no dock; ShowGuide then shows
	/// nothing.
	/// </summary>
	public FunctionGuideDock GetBlessCardGuide(BlessCardGuideStep step)
	{
		if(null != m_GuideDic )
		{
			if(m_GuideDic.ContainsKey(step))
			{
				return m_GuideDic[step];
			}
		}

		return null;
	}

}
