/*
 * Shows a player inside a UI region. Each CreateUIPlayer overload asks the player to build its UI
 * role camera between the top-left and bottom-right marker positions, using the assigned camera
 * and optionally a camera level, a layer, or both. It then wraps the player in an AllPlayBase with
 * a null second argument and hands that to the scrutinize control as its target.
 * DestroyUIRoleCamera removes the camera again.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

public class UIPlayerShow : MonoBehaviour {

    /// <summary>
    /// These two corner markers supply the world positions that bound the region passed to
    /// CreateUIRoleCamera.
    /// </summary>
    [SerializeField]
    private Transform m_PlayerTransTL;
    [SerializeField]
    private Transform m_PlayerTransBR;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerCtrl;

    #region Proprety

    public PlayerScrutinizeControl PlayerScrutinizeCtrl
    {
        get { return m_PlayerCtrl; }
    }

    #endregion

    #region Method

    public void CreateUIPlayer(PlayerBase player)
    {
        player.CreateUIRoleCamera(m_PlayerTransTL.position, m_PlayerTransBR.position, m_Camera);
        // Every overload sets the target in the same way; only the camera creation call differs
        // between them.
        AllPlayBase allPlayBase = new AllPlayBase(player, null);
        m_PlayerCtrl.TargetPlayer = allPlayBase;
    }

    public void CreateUIPlayer(PlayerBase player, CameraLevel camLevel)
    {
        player.CreateUIRoleCamera(m_PlayerTransTL.position, m_PlayerTransBR.position, m_Camera, camLevel);
        AllPlayBase allPlayBase = new AllPlayBase(player, null);
        m_PlayerCtrl.TargetPlayer = allPlayBase;
    }

    public void CreateUIPlayer(PlayerBase player, GameLayer targetLayer)
    {
        player.CreateUIRoleCamera(m_PlayerTransTL.position, m_PlayerTransBR.position, m_Camera, targetLayer);
        AllPlayBase allPlayBase = new AllPlayBase(player, null);
        m_PlayerCtrl.TargetPlayer = allPlayBase;
    }

    public void CreateUIPlayer(PlayerBase player, CameraLevel camLevel, GameLayer targetLayer)
    {
        player.CreateUIRoleCamera(m_PlayerTransTL.position, m_PlayerTransBR.position, m_Camera, camLevel, targetLayer);
        AllPlayBase allPlayBase = new AllPlayBase(player, null);
        m_PlayerCtrl.TargetPlayer = allPlayBase;
    }

    public void DestroyUIRoleCamera(PlayerBase player)
    {
        // A null player is ignored.
        if (player != null)
        {
            player.DestroyUIRoleCamera();
        }
    }

    #endregion
}
