using UnityEngine;

/// <summary>
/// Sits on the collider the studio style gives each player; dragging on it turns that player
/// about the up axis, so the pose can be shot from another side.
/// </summary>
public class Studio_PlayerDragItem : MonoBehaviour
{
    private float m_RotateSpeed = 0.5f;

    void OnDrag(Vector2 delta)
    {
        Transform player = transform.parent;
        if (player != null)
        {
            player.Rotate(0f, -delta.x * m_RotateSpeed, 0f);
        }
    }
}
