using UnityEngine;
using PrideLor.Client.Logic.Lantern;

/// <summary>
/// The star dust rubbing panel of the lantern's seed window: its guide shows until the first rub
/// of this session is sent; the rub itself is the seed window's.
/// </summary>
public class LanternStarDust : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RubGuide;
    [SerializeField]
    private LanternInfomation m_Infomation;

    public void SetRubGuide()
    {
        m_RubGuide.SetActive(LanternData.m_StarDustGuide);
    }

    void OnClickRubBtn()
    {
        m_Infomation.OnRubSuc();
        SetRubGuide();
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
