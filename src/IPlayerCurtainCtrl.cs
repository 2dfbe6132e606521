/*
 * Declares the abstract contract that curtain controllers implement. AllPlayBase holds either a
 * PlayerBase or a NewChild, so camera and transform requests can be made without knowing which one
 * is present. Most of its methods try the player first and fall back to the child, but
 * TargetTransfrom prefers the child when both are set.
 */
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// 玩家暂时处处控制接口
/// </summary>
public abstract class IPlayerCurtainCtrl : MonoBehaviour
{
    /// <summary>
    /// 初始化；
    /// </summary>
    /// <param name="mgr">角色管理器基础类</param>
    public abstract void Init(PlayerCurtainMgrBase mgr);
    /// <summary>
    /// 设置玩家看的目标
    /// </summary>
    /// <param name="target">玩家看的目标位置</param>
    public abstract void SetLookAtTarget(Transform target);
}


/// <summary>
/// 角色预览基础类
/// 方便在多个角色管理类中调用该基础类中的一致功能（比如得到玩家相机，得到玩家位置，在交互式ui下创建玩家相机等等），而不用单独区分两种场景里面的角色管理类
/// </summary>
public class AllPlayBase
{
    private PlayerBase m_player;
    private NewChild m_PlayerChild;

    public PlayerBase PlayerBase
    {
        get { return m_player; }
    }

    public NewChild NewChildBase
    {
        get { return m_PlayerChild; }
    }

    /// <summary>
    /// Both references are checked in turn, so when player and child are both set the child's
    /// transform wins; returns null when neither is set.
    /// </summary>
    public Transform TargetTransfrom
    {
        get
        {
            Transform trans = null;
            if(m_player != null)
            {
                trans = m_player.transform;
            }
            if (m_PlayerChild != null)
            {
                trans = m_PlayerChild.transform;
            }
            return trans;
        }
    }

    public AllPlayBase(PlayerBase player, NewChild playerChild = null)
    {
        m_player = player;
        m_PlayerChild = playerChild;
    }

    /// <summary>
    /// Same assignments as the constructor, letting one instance be reused for a different player
    /// or child.
    /// </summary>
    public void InitPlayer(PlayerBase player, NewChild playerChild)
    {
        m_player = player;
        m_PlayerChild = playerChild;
    }

    /// <summary>
    /// Player takes priority over child; returns null when neither is set.
    /// </summary>
    public Camera GetCachedCamera()
    {
        if (m_player != null)
        {
            return m_player.UIRoleCamera.camera;
        }
        else if (m_PlayerChild != null)
        {
            return m_PlayerChild.UIChildCamera.camera;
        }
        return null;
    }

    public GameObject GetRoleCameraObj()
    {
        if (m_player != null)
        {
            return m_player.UIRoleCamera;
        }
        else if (m_PlayerChild != null)
        {
            return m_PlayerChild.UIChildCamera;
        }
        
        return null;
    }

    /// <summary>
    /// Despite the name this sets the player's current style; it does nothing when only a child is
    /// held.
    /// </summary>
    public void GetCurrentStyle(PlayerStyleType type)
    {
        if (m_player != null)
        {
            m_player.CurrentStyle = type;
        }
    }

    //创建仪式，换装界面角色摄像机
    public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera uiCamera, CameraLevel camLevel, GameLayer targetLayer, float fieldOfView)
    {
        // The child is used only when no player is set; all camera parameters are passed through
        // unchanged.
        if (m_player == null)
        {
            if (m_PlayerChild != null)
            {
                m_PlayerChild.CreateUIRoleCamera(topLeft, bottomRight, uiCamera, camLevel, targetLayer, fieldOfView);
            }
        }
        else
        {
            m_player.CreateUIRoleCamera(topLeft, bottomRight, uiCamera, camLevel, targetLayer, fieldOfView);
        }
    }
    //销毁仪式，换装界面角色摄像机
    public void DestroyUIRoleCamera()
    {
        if (m_player == null)
        {
            if (m_PlayerChild != null)
            {
                m_PlayerChild.DestroyUIRoleCamera();
            }
        }
        else
        {
            m_player.DestroyUIRoleCamera();
        }
    }
}
