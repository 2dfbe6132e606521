/*
 * Shows a given model full screen for inspection. ShowPlayer frames the model with a role camera
 * between the two corner transforms, hands it to the scrutinize control and switches it to the
 * Handbook style. Closing destroys that camera and hides the root. The model is not owned here and
 * stays alive after closing.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class UIFullScreenPreviewPlayer : MonoBehaviour
{
    [SerializeField]
    private GameObject m_objMain;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerControl;
    [SerializeField]
    private Transform m_PlayerTL;
    [SerializeField]
    private Transform m_PlayerBR;

    private PlayerBase m_Player;

    // Use this for initialization
    void Start()
    {
        m_objMain.SetActive(false);
    }

    public void ShowPlayer(PlayerBase player)
    {
        // A null model is logged, and the root stays hidden.
        if (player == null)
        {
            Debug.Log("UIFullScreenPreviewPlayer ShowPlayer,player can not be null");
            return;
        }
        m_objMain.SetActive(true);
        m_Player = player;

        player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_Camera);
        m_PlayerControl.TargetPlayer = new AllPlayBase(player, null);

        player.CurrentStyle = PlayerStyleType.Handbook;
    }

    public void HidePlayer()
    {
        if (m_Player != null)
        {
            m_Player.DestroyUIRoleCamera();
        }
        m_Player = null;
    }

    void OnClickClose()
    {
        HidePlayer();
        m_objMain.SetActive(false);
    }
}
