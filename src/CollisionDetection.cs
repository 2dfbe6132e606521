using UnityEngine;

/// <summary>
/// Keeps the camera from passing through the scene: each frame after the camera has moved, the
/// camera sits m_Distance from m_Target on the line it looks at the target along, drawn in to
/// the first thing on the m_Layer mask that stands between them.
/// </summary>
public class CollisionDetection : MonoBehaviour
{
    public Transform m_Target;

    public float m_Distance;

    public int m_Layer;

    void LateUpdate()
    {
        if (m_Target == null)
        {
            return;
        }
        Vector3 back = (transform.position - m_Target.position).normalized;
        Vector3 wanted = m_Target.position + back * m_Distance;
        RaycastHit hit;
        if (Physics.Linecast(m_Target.position, wanted, out hit, m_Layer))
        {
            wanted = hit.point;
        }
        transform.position = wanted;
    }
}
