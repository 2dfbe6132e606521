using UnityEngine;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;

/// <summary>
/// Where a new-player guide step points: the guide arrow is attached at m_TransGuideArrow in
/// m_ArrowDir; a full-screen step also shows the dock's own full-screen hint.
/// </summary>
public class NewGuideDock : MonoBehaviour
{
    public Transform m_TransGuideArrow = null;

    public GuideArrowDir m_ArrowDir = GuideArrowDir.None;

    public GameObject m_FullScreenHint = null;

    public void ShowGuide(bool fullScreen = false)
    {
        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_TransGuideArrow != null ? m_TransGuideArrow : transform, m_ArrowDir);
        if (m_FullScreenHint != null)
        {
            m_FullScreenHint.SetActive(fullScreen);
        }
    }
}
