using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dance-group ceremony hall's scene part: the stands of the applicant and the rookies, the
/// camera and UI root, and the ceremony run. The run shows each rookie in turn (ShowRookie,
/// HideRookie) and ends with the praise button (ShowPraiseBtn), sent to the scene type on this
/// object.
/// </summary>
public class CeremonySceneBehaviour : MonoBehaviour
{
    [SerializeField]
    private CSceneCamera m_CameraControl;
    [SerializeField]
    private GameObject m_UIRoot;
    [SerializeField]
    private Transform m_TransApplicant;
    [SerializeField]
    private Transform[] m_TransRookies;
    [SerializeField]
    private GameObject m_PlayerTitle;
    [SerializeField]
    private float m_RookieShowTime = 3f;

    public CSceneCamera CameraControl
    {
        get { return m_CameraControl; }
    }

    public GameObject UIRoot
    {
        get { return m_UIRoot; }
    }

    public Transform TransApplicant
    {
        get { return m_TransApplicant; }
    }

    public Transform GetRookieTransByIndex(int index)
    {
        if (m_TransRookies != null && index >= 0 && index < m_TransRookies.Length)
        {
            return m_TransRookies[index];
        }
        return null;
    }

    public void StartCeremony(List<int> rookieIndexList)
    {
        StopAllCoroutines();
        StartCoroutine(RunCeremony(rookieIndexList));
    }

    public void StopCeremony()
    {
        StopAllCoroutines();
        SendMessage("HideRookie", SendMessageOptions.DontRequireReceiver);
    }

    public void ShowPlayerTitle()
    {
        if (m_PlayerTitle != null)
        {
            m_PlayerTitle.SetActive(true);
        }
    }

    private IEnumerator RunCeremony(List<int> rookieIndexList)
    {
        for (int i = 0; i < rookieIndexList.Count; ++i)
        {
            SendMessage("ShowRookie", rookieIndexList[i], SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(m_RookieShowTime);
            SendMessage("HideRookie", SendMessageOptions.DontRequireReceiver);
        }
        SendMessage("ShowPraiseBtn", SendMessageOptions.DontRequireReceiver);
    }
}
