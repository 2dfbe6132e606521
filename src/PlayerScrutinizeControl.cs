using UnityEngine;

/// <summary>
/// Lets the player look a role over in a UI window: dragging turns the target role round, and the
/// offset moves the role's camera away from its usual place.
/// </summary>
public class PlayerScrutinizeControl : MonoBehaviour
{
    [SerializeField]
    private float m_RotateSpeed = 0.5f;

    private AllPlayBase m_TargetPlayer;
    private Vector3 m_Offset = Vector3.zero;

    public AllPlayBase TargetPlayer
    {
        get { return m_TargetPlayer; }
        set
        {
            m_TargetPlayer = value;
            MoveCamera(m_Offset);
        }
    }

    /// <summary>
    /// The role camera's shift from where the role put it.
    /// </summary>
    public Vector3 Offset
    {
        get { return m_Offset; }
        set
        {
            MoveCamera(value - m_Offset);
            m_Offset = value;
        }
    }

    private void MoveCamera(Vector3 shift)
    {
        GameObject roleCamera = m_TargetPlayer != null ? m_TargetPlayer.GetRoleCameraObj() : null;
        if (roleCamera != null)
        {
            roleCamera.transform.localPosition += shift;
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
}
