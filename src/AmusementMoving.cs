using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Moving in the amusement park: besides walking, a collider that lets the player be picked and
/// carried by a device, hiding while a behaviour clip plays, and no walking in photo mode.
/// </summary>
public class AmusementMoving : Moving
{
    private PlayerBase m_Player;
    private CapsuleCollider m_CapsuleCollider;
    private Rigidbody m_Rigidbody;

    public void AddDragScript(PlayerBase player)
    {
        m_Player = player;
        if (player == null || m_CapsuleCollider != null)
        {
            return;
        }
        GameObject roleObj = new GameObject();
        roleObj.transform.parent = player.gameObject.transform;
        roleObj.transform.localPosition = Vector3.zero;
        roleObj.transform.localScale = Vector3.one;
        roleObj.layer = (int)GameLayer.Player;
        m_CapsuleCollider = roleObj.AddComponent<CapsuleCollider>();
        m_CapsuleCollider.center = new Vector3(0, 1, 0);
        m_CapsuleCollider.radius = 0.25f;
        m_CapsuleCollider.height = 2.2f;
        m_CapsuleCollider.direction = 1;
        m_Rigidbody = roleObj.AddComponent<Rigidbody>();
        m_Rigidbody.isKinematic = true;
    }

    public void RemoveDragScript()
    {
        if (m_CapsuleCollider != null)
        {
            Object.Destroy(m_CapsuleCollider.gameObject);
        }
        m_CapsuleCollider = null;
        m_Rigidbody = null;
        m_Player = null;
    }

    public void SetKinematic(bool isKinematic)
    {
        if (m_Rigidbody != null)
        {
            m_Rigidbody.isKinematic = isKinematic;
        }
    }

    /// <summary>
    /// In photo mode the player stands still for the camera.
    /// </summary>
    public void SwithPhotoMode(bool isShow)
    {
        SetControlEnabled(!isShow);
    }

    public void ShowPlayer()
    {
        SetControlEnabled(true);
        if (m_CapsuleCollider != null)
        {
            m_CapsuleCollider.enabled = true;
        }
    }

    public void HidePlayer()
    {
        SetControlEnabled(false);
        if (m_CapsuleCollider != null)
        {
            m_CapsuleCollider.enabled = false;
        }
    }

    private void SetControlEnabled(bool enabled)
    {
        PlayerMoveController controller = m_Player != null ? m_Player.GetComponent<PlayerMoveController>() : null;
        if (controller != null)
        {
            controller.enabled = enabled;
        }
    }
}
