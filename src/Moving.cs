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

    /// <summary>
    /// Removed at once, so that a style taken on in the same frame (an interaction whose clips are
    /// missing ends as it starts) adds its own instead of taking up these.
    /// </summary>
    public void RemoveMovingScript()
    {
        if (m_MoveController != null)
        {
            Object.DestroyImmediate(m_MoveController);
            m_MoveController = null;
        }
        if (m_Motor != null)
        {
            Object.DestroyImmediate(m_Motor);
            m_Motor = null;
        }
    }
}
