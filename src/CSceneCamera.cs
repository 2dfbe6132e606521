using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The camera of a scene: the camera itself, its animation and the control that makes it follow
/// a player.
/// </summary>
public class CSceneCamera : MonoBehaviour, ISceneCamera
{
    [SerializeField]
    private Camera m_TargetCamera;
    [SerializeField]
    private Animation m_CameraAni;
    [SerializeField]
    private SpringCameraControl m_SpringControl;

    public Camera TargetCamera
    {
        get
        {
            if (m_TargetCamera == null)
            {
                m_TargetCamera = GetComponentInChildren<Camera>();
            }
            return m_TargetCamera;
        }
    }

    public Animation CameraAni
    {
        get { return m_CameraAni; }
    }

    public Transform Trans
    {
        get { return transform; }
    }

    public SpringCameraControl SpringControl
    {
        get
        {
            if (m_SpringControl == null)
            {
                m_SpringControl = GetComponentInChildren<SpringCameraControl>();
            }
            return m_SpringControl;
        }
    }

    /// <summary>
    /// The camera stops showing the layer, until RevertMask.
    /// </summary>
    public void HideMask(GameLayer layer)
    {
        if (TargetCamera != null)
        {
            TargetCamera.cullingMask &= ~(1 << (int)layer);
        }
    }

    /// <summary>
    /// The scene takes touches through the camera's colliders; off while a panel covers it.
    /// </summary>
    public void SetColliderEnable(bool isEnable)
    {
        foreach (Collider collider in GetComponentsInChildren<Collider>())
        {
            collider.enabled = isEnable;
        }
    }

    public void RevertMask(GameLayer layer)
    {
        if (TargetCamera != null)
        {
            TargetCamera.cullingMask |= 1 << (int)layer;
        }
    }
}
