using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Keeps the camera at the distance it starts at from the player it follows.
/// </summary>
public class SpringCameraControl : MonoBehaviour, ISpringCameraControl
{
    private Transform m_PlayerTran;
    private Vector3 m_Offset;

    public Transform PlayerTran
    {
        set
        {
            m_PlayerTran = value;
            if (value != null)
            {
                m_Offset = transform.position - value.position;
            }
        }
    }

    void LateUpdate()
    {
        if (m_PlayerTran != null)
        {
            transform.position = m_PlayerTran.position + m_Offset;
        }
    }
}
