/*
 * Window for the audition mode. When shown, it hides configured objects and the direct children of
 * other configured objects. It then runs the match setup as a coroutine, passing the stage bytes
 * from the window data, and sets ReadyShow only after setup finishes. Hiding the window tells the
 * match to hide before the base window hide runs.
 */
using System.Collections;
using PrideLor.Client.Common;
using UnityEngine;

public class AuditionControl : UIWnd
{
    [SerializeField]
    private GameObject[] m_SelfNeedHide;

    [SerializeField]
    private GameObject[] m_ChildNeedHide;

    [SerializeField]
    private CMatchBase m_MatchBase;

    [SerializeField]
    private UIFlag m_UIFlag = UIFlag.ui_audition;

    public override UIFlag UIID
    {
        get { return m_UIFlag; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        foreach (var go in m_SelfNeedHide)
        {
            go.SetActive(false);
        }

        foreach (var go in m_ChildNeedHide)
        {
            foreach (Transform itemGo in go.transform)
            {
                itemGo.gameObject.SetActive(false);
            }
        }
        // The as cast yields null when ExData is not a byte array, and that null is passed on to
        // InitMatch.
        StartCoroutine(Init(wndData.ExData as byte[]));
    }

    /// <summary>
    /// Send Clear before battle
    /// </summary>
    /// <returns></returns>
    private IEnumerator Init(byte[] stage)
    {
        IEnumerator itor = m_MatchBase.InitMatch(m_UIFlag, stage);
        // Steps the setup iterator by hand, once per frame. Values it yields are discarded, so
        // every step takes exactly one frame.
        while (itor.MoveNext())
        {
            yield return null;
        }

        ReadyShow = true;
    }

    public override void OnHideWnd()
    {
        m_MatchBase.OnHideMatch();
        base.OnHideWnd();
    }
}
