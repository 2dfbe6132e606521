/*
 * Runs a short guide made of ordered steps. StartGuide records the Begin step without showing
 * anything. Each OnGuideContinue callback moves one step forward, but only after m_WaitNextTime
 * seconds have passed on the current step. The ClickMenu step shows an arrow guide at
 * m_MenuGuideNode through the shared FunctionGuide and passes this object as its continue/stop
 * handler. Any later step, such as Max, ends the guide and detaches it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using UnityEngine;

public class RoomGuide : MonoBehaviour, IFunctionHandler
{
    public enum RoomGuideStep : byte
    {
        None = 0,
        Begin,
        ClickMenu,
        Max,       
    }

    [SerializeField]
    private Transform m_MenuGuideNode;
    [SerializeField]
    private float m_WaitNextTime;

    private float mStartShowTime;
    private RoomGuideStep mCurStep = RoomGuideStep.None;

    public void OnGuideContinue()
    {
        var nextStep = mCurStep;
        // A continue that arrives within m_WaitNextTime seconds of the step being shown is
        // ignored, so the step stays where it is.
        if (Time.time - mStartShowTime > m_WaitNextTime)
        {
            nextStep++;
            NoticeShowGuide(nextStep);
        }
    }

    public void OnGuideStop()
    {
        EndGuide();
    }

    public void StartGuide()
    {
        NoticeShowGuide(RoomGuideStep.Begin);
    }

    public void EndGuide()
    {
        mCurStep = RoomGuideStep.None;
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    private void NoticeShowGuide(RoomGuideStep nextStep)
    {
        // The start time resets only when the step really changes, so notifying the same step
        // again does not restart the wait.
        if (mCurStep != nextStep)
        {
            mStartShowTime = Time.time;
        }

        mCurStep = nextStep;

        if ( mCurStep == RoomGuideStep.Begin)
        {
            return;
        }

        if ( mCurStep == RoomGuideStep.ClickMenu)
        {
            DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(
                GetGuideTips(), false, this,
                m_MenuGuideNode, GuideArrowDir.ButtonTop, GameLayer.UI, GetAddTxt());
        }
        else
        {
            EndGuide();
        }
    }

    private string GetGuideTips()
    {
        // The step's numeric value picks the tip key. ClickMenu is 2 (None 0, Begin 1), so it
        // reads "RoomGuideTips_2".
        var index = (int)mCurStep;
        return SystemTips.GetTipsContent("RoomGuideTips_"+index);
    }

    private string GetAddTxt()
    {
        if (mCurStep != RoomGuideStep.ClickMenu)
        {
            return SystemTips.GetTipsContent("FunctionGuide_Continue");
        }
        else
        {
            return SystemTips.GetTipsContent("FunctionGuide_End");
        }
 

    }
}
