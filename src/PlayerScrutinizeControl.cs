using UnityEngine;

/// <summary>
/// Lets the player look a preview model over: dragging on this widget turns the target about its
/// up axis. Offset moves the target's preview camera away from where it
/// was made.
/// </summary>
public class PlayerScrutinizeControl : MonoBehaviour
{
    [SerializeField]
    private float m_RotateSpeed = 0.5f;

    private AllPlayBase m_TargetPlayer;
    private Vector3 m_Offset = Vector3.zero;
    private GameObject m_Camera;
    private Vector3 m_CameraPos;

    public AllPlayBase TargetPlayer
    {
        get { return m_TargetPlayer; }
        set
        {
            m_TargetPlayer = value;
            ApplyOffset();
        }
    }

    public Vector3 Offset
    {
        get { return m_Offset; }
        set
        {
            m_Offset = value;
            ApplyOffset();
        }
    }

    void OnDrag(Vector2 delta)
    {
        Transform target = m_TargetPlayer != null ? m_TargetPlayer.TargetTransfrom : null;
        if (target != null)
        {
            target.Rotate(0f, -delta.x * m_RotateSpeed, 0f);
        }
    }

    private void ApplyOffset()
    {
        GameObject cameraObj = m_TargetPlayer != null ? m_TargetPlayer.GetRoleCameraObj() : null;
        if (cameraObj == null)
        {
            return;
        }
        // The camera's own place is kept the first time it is seen; the offset is measured from it.
        if (cameraObj != m_Camera)
        {
            m_Camera = cameraObj;
            m_CameraPos = cameraObj.transform.localPosition;
        }
        cameraObj.transform.localPosition = m_CameraPos + m_Offset;
    }
}
