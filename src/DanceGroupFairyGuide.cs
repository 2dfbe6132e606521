using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// 引导: the fairy land's guide; each step shows its own object, GoToNextGuide moves to the next
/// step, after the last one the guide is finished.
/// </summary>
public class DanceGroupFairyGuide : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_StepObjects = null;      // one a step, in FairyGuideStep order

    public void ShowGuide()
    {
        gameObject.SetActive(DanceGroupFairyData.m_CurGuideStep != FairyGuideStep.Finish);
        if (m_StepObjects != null)
        {
            for (int i = 0; i < m_StepObjects.Length; i++)
            {
                if (m_StepObjects[i] != null)
                {
                    m_StepObjects[i].SetActive(i == (int)DanceGroupFairyData.m_CurGuideStep);
                }
            }
        }
    }

    public void GoToNextGuide()
    {
        if (DanceGroupFairyData.m_CurGuideStep != FairyGuideStep.Finish)
        {
            FairyGuideStep next = DanceGroupFairyData.m_CurGuideStep + 1;
            DanceGroupFairyData.m_CurGuideStep = next;
        }
        ShowGuide();
    }
}
