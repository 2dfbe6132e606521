/*
 * Switches a player's animation between moving and standing only when the motor's moving state
 * changes, not every frame. Start takes the motor, style and role id from the PlayerBase on the
 * same object. Update compares the motor's IsMoving with the last state recorded and, on a change,
 * plays the new animation. It uses the vehicle sync call when the style has a vehicle, and
 * otherwise plays it directly on the style.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Vehicle;

public class AnimationMoveController : MonoBehaviour
{
    [SerializeField]
    private MovementMotor m_PlayerMotor;
    private uint m_nRoleID;
    private PlayerStyle m_PlayerStyle;
    /// <summary>
    /// Starts at the enum's default value; Update only acts when it equals Stand or Move, and only
    /// those two are ever assigned.
    /// </summary>
    private AniMoveState m_CurAniState;
    void Start()
    {
        PlayerBase player = base.gameObject.GetComponent<PlayerBase>();
        if (player != null)
        {
            m_PlayerMotor = player.MovementMotor;
            m_PlayerStyle = player.RoleStyle;
            m_nRoleID = player.RoleAttr.RoleID;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(m_PlayerMotor != null && m_PlayerMotor.IsMoving)
        {
            if(m_CurAniState == AniMoveState.Stand)
            {
                if (m_PlayerStyle != null)
                {
                    if (m_PlayerStyle.HasVehicle)
                    {
                        VehicleData.SyncVehiclePlayerAnimation(m_nRoleID, AniMoveState.Move);
                    }
                    else
                    {
                        m_PlayerStyle.PlayMoveAnimation(AniMoveState.Move);
                    }
                }
                // Recorded even when the style is null, so no animation is retried on later frames
                // until the motor's state flips back.
                m_CurAniState = AniMoveState.Move;
            }
        }
        else
        {
            if(m_CurAniState == AniMoveState.Move)
            {
                if (m_PlayerStyle != null)
                {
                    if (m_PlayerStyle.HasVehicle)
                    {
                        VehicleData.SyncVehiclePlayerAnimation(m_nRoleID, AniMoveState.Stand);
                    }
                    else
                    {
                        m_PlayerStyle.PlayMoveAnimation(AniMoveState.Stand);
                    }
                }
                m_CurAniState = AniMoveState.Stand;
            }
        }
    }
}
