/*
 * Base motor whose members all do nothing: IsMoving always reports false, and the auto-move,
 * follow and speed methods are empty virtual hooks for subclasses. The public direction, target
 * and facing vectors and the finish and cancel delegates are state that other components set or
 * read directly.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using UnityEngine;

public class MovementMotor : MonoBehaviour
{
    public delegate void OnFinished();

    public virtual bool IsMoving
    {
        get
        {
            return false;
        }
    }

    [HideInInspector]
    public Vector3 movementDirection;
    [HideInInspector]
    public Vector3 movementTarget;
    [HideInInspector]
    public Vector3 facingDirection;

    public OnFinished onFinished;

    public OnFinished onCancle;

    public virtual void AutoMove(Vector3 target, float dis, OnFinished finish)
    {

    }

    public virtual void StopAutoMove()
    {
    }

    public virtual void SetFollowTarget(Transform target, float moveDis, float stopDis, OnFinished finish)
    {
    }

    public virtual void StartFollowTarget()
    {
    }

    public virtual void PauseFollowTarget()
    {
    }

    /// <summary>
    /// 更改移动速度，此速度是基础速度
    /// </summary>
    /// <param name="speed"></param>
    public virtual void ChangeMoveSpeed(float speed)
    {
    }
}
