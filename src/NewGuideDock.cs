using PrideLor.Client.Common;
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

    /// <summary>
    /// Set by the screens for a step that points into a scene or list: the arrow's node (taking
    /// the place of m_TransGuideArrow), the corners of the highlighted area, the camera that shows
    /// them and its layer.
    /// </summary>
    public Transform m_ArrowNode = null;
    public Transform m_DockTL = null;
    public Transform m_DockBR = null;
    public Camera m_Camera = null;
    public GameLayer m_GameLayer = GameLayer.UI;

    public void ShowGuide(bool fullScreen = false)
    {
        Transform arrowNode = m_ArrowNode != null ? m_ArrowNode : m_TransGuideArrow;
        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNode != null ? arrowNode : transform, m_ArrowDir);
        if (m_FullScreenHint != null)
        {
            m_FullScreenHint.SetActive(fullScreen);
        }
    }
}
