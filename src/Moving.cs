using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

/// <summary>
/// The scripts that let a player walk in a scene: its motor, and for the main player the control
/// that moves it and tells the server.
/// </summary>
public class Moving
{
    private PlayerMovementMotor m_Motor;
    private PlayerMoveController m_MoveController;

    public void AddMovingScript(PlayerBase player, SceneMove sceneMove)
    {
        if (player == null)
        {
            return;
        }
        m_Motor = player.GetComponent<PlayerMovementMotor>();
        if (m_Motor == null)
        {
            m_Motor = player.gameObject.AddComponent<PlayerMovementMotor>();
        }
        if (player.RoleAttr != null && CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
        {
            m_MoveController = player.GetComponent<PlayerMoveController>();
            if (m_MoveController == null)
            {
                m_MoveController = player.gameObject.AddComponent<PlayerMoveController>();
            }
            m_MoveController.SetSceneId(sceneMove);
        }
    }

    public void RemoveMovingScript()
    {
        if (m_MoveController != null)
        {
            Object.Destroy(m_MoveController);
            m_MoveController = null;
        }
        if (m_Motor != null)
        {
            Object.Destroy(m_Motor);
            m_Motor = null;
        }
    }
}
