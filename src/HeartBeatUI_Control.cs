/*
 * Opens the heart-beat match window. It hides the configured objects, then lets the match base
 * build the match from the stage bytes passed as window data. Only after that build finishes is
 * the window marked ready.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;


public class HeartBeatUI_Control : UIWnd
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_heartbeat; }
    }

    [SerializeField]
    private GameObject[] m_SelfNeedHide;
    [SerializeField]
    private GameObject[] m_ChildNeedHide;
    [SerializeField]
    private CMatchBase m_MatchBase;

    public override void OnShowWnd(WndData wndData)
    {
        foreach (GameObject item in m_SelfNeedHide)
        {
            item.SetActive(false);
        }

        foreach (GameObject item in m_ChildNeedHide)
        {
            foreach (Transform obj in item.transform)
            {
                obj.gameObject.SetActive(false);
            }
        }

        // ExData that is not a byte array arrives as null.
        StartCoroutine(Init(wndData.ExData as byte[]));
    }

    IEnumerator Init(byte[] stage)
    {
        IEnumerator itor = m_MatchBase.InitMatch(UIFlag.ui_heartbeat, stage);
        // Advances InitMatch one step per frame and discards what it yields; ReadyShow is set only
        // after it has run to the end.
        while (itor.MoveNext())
        {
            yield return null;
        }

        ReadyShow = true;
    }
}
