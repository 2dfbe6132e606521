/*
 * Shows a page-progress label and plays a pop on its content. ShowPage scales the content up to
 * the show scale after a delay, and when that tween completes, OnCompleteShow scales it back down
 * to the hide scale after a further delay. The content starts at the hide scale in Start, so it
 * stays tiny until ShowPage runs.
 */
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class ItemCountPage : MonoBehaviour, IUpdatePageHandler
{
    [SerializeField]
    private GameObject m_GoContent;

    [SerializeField]
    private UILabel m_LblPage;

    [SerializeField]
    private float m_ShowDelay;

    [SerializeField]
    private Vector3 m_ShowScale = Vector3.one;

    [SerializeField]
    private float m_ShowTime = 0.7f;

    [SerializeField]
    private iTween.EaseType m_ShowType = iTween.EaseType.easeOutBounce;

    [SerializeField]
    private Vector3 m_HideScale = Vector3.one;

    [SerializeField]
    private float m_HideTime = 0.4f;

    [SerializeField]
    private float m_HideDelay = 0.8f;

    [SerializeField]
    private iTween.EaseType m_HideType = iTween.EaseType.easeInBack;

    private void Start()
    {
        // Zero scales from the inspector are replaced: the show scale becomes one and the hide
        // scale becomes 0.001, which is tiny but not exactly zero.
        if (Vector3.zero == m_ShowScale)
        {
            m_ShowScale = Vector3.one;
        }

        if (Vector3.zero == m_HideScale)
        {
            m_HideScale = Vector3.one * 0.001f;
        }

        if (null != m_GoContent)
        {
            m_GoContent.transform.localScale = m_HideScale;
        }
    }

    public void OnUpdatePage(int curPage, int totalPage)
    {
        if (null != m_LblPage)
        {
            m_LblPage.text = GetPage(curPage, totalPage);
        }
    }

    public void ShowPage()
    {
        if (null != m_GoContent)
        {
            // Running tweens are stopped first, so a repeated ShowPage restarts the pop instead of
            // stacking on a half-finished one.
            iTween.Stop(m_GoContent);
            iTween.ScaleTo(m_GoContent, iTween.Hash("scale", m_ShowScale, "time", m_ShowTime, "delay", m_ShowDelay, "easetype", m_ShowType, "oncomplete", "OnCompleteShow", "oncompletetarget", gameObject));
        }
    }

    private void OnCompleteShow()
    {
        if (null != m_GoContent)
        {
            iTween.ScaleTo(m_GoContent, iTween.Hash("scale", m_HideScale, "time", m_HideTime, "delay", m_HideDelay, "easetype", m_HideType, "oncompletetarget", gameObject));
        }
    }

    protected virtual string GetPage(int curPage, int totalPage)
    {
        // Overridable; the default fills the All_Progress tip with the current and total page
        // numbers exactly as passed in.
        return SystemTips.GetTipsContent("All_Progress", null, curPage.ToString(), totalPage.ToString());
    }
}
