/*
 * Implements the curtain controller by storing the manager, applying its collider setting,
 * forwarding a look-at target, and relaying the animation loop end event to the manager.
 */
using UnityEngine;
using PrideLor.Client.Logic.Role;

public class PlayerCurtainCtrl : IPlayerCurtainCtrl
{   
    [SerializeField]
    XQLookAtForward m_XQLookAtForward;

    [SerializeField]
    BoxCollider m_Collider;

    PlayerCurtainMgrBase mCurtainMgr;

    public PlayerCurtainCtrl()
    { 
        
    }

    public override void Init(PlayerCurtainMgrBase mgr)
    {
        mCurtainMgr = mgr;
        if (mgr != null)
        {
            EnableCollider(mgr.EnableCollider);    
        }
    }
    
    public override void SetLookAtTarget(Transform target)
    {
        if (m_XQLookAtForward != null)
        {
            m_XQLookAtForward.LookTarget = target;
        }
    }

    /// <summary>
    /// Takes an AnimationEvent, the signature Unity uses for animation clip events; does nothing
    /// until Init supplies a manager.
    /// </summary>
    void OnAniLoopEnd(AnimationEvent e)
    {
        if (mCurtainMgr != null)
        {
            mCurtainMgr.OnAniEnd();
        }
    }

    void EnableCollider(bool enable)
    {
        if (m_Collider != null)
        {
            m_Collider.enabled = enable;
        }
    }
}
