using UnityEngine;

/// <summary>
/// One camera shot of a pack, set in the scene: where the camera hangs, what it looks at, and its
/// animation.
/// </summary>
[System.Serializable]
public class CameraAniNode
{
    public Transform m_TransCameraAnchor;
    public Transform m_TransCameraLookAt;
    public Animation m_AniCamera;
}
