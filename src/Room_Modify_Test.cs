/*
 * Turns a target transform around Y with horizontal drags, received through OnDrag and OnPress. On
 * release after a fast enough drag, it keeps turning with slowing steps in Update. mDirection,
 * mDragSpeed and mTargetRot are shared by all three methods. Pressing again cancels any ongoing
 * turn, and each change is broadcast as Room_Player_Position_Change.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;

public class Room_Modify_Test : MonoBehaviour
{
    private enum Direction
    {
        None,
        Left,
        Right,
    }
    [SerializeField]
    private Transform m_TargetTran = null;
    /// <summary>
    /// Direction is None only after a press; the first drag that follows always counts as a
    /// direction change.
    /// </summary>
    private Direction mDirection = Direction.None;
    private float mDragSpeed = 0f;
    private bool mInAutoRotate = false;
    private float mAngleY = 0f;
    private float mSpeed = 0.25f;
    private Vector3 mTargetRot = Vector3.zero;
    private float mNeedForceSpeed = 2f;
    private float mAutoRotateModulus = 40f;
    private float mTotalAngle = 0f;
    private float mTempRotateSpeed = 0f;
    private float CalcTime;
    /// <summary>
    /// Auto-rotation steps happen when at least 0.02 s has built up. The counter is then reset to
    /// zero, so time beyond 0.02 s is dropped and at most one step runs per frame.
    /// </summary>
    private float FixedTime = 0.02f;
    protected void Awake()
    {
        mTargetRot = m_TargetTran.eulerAngles;
        CalcTime = 0f;
    }

    private void OnDrag(Vector2 delta)
    {
        float speed = delta.x;
        mDragSpeed = speed;
        Direction dir = GetDirection(delta.x);
        // When the drag reverses, the rotation is read again from the transform and the speed is
        // zeroed, so a release right after a reversal does not start a fling.
        if (dir != mDirection)
        {
            mTargetRot = m_TargetTran.eulerAngles;
            mDragSpeed = 0f;
        }

        mDirection = dir;
        // The drag is scaled to an 800-pixel-wide screen. On a 1600-pixel screen, delta.x 10 turns
        // by 10 * 0.25 * 0.5 = 1.25 degrees, and dragging right lowers the Y angle.
        mTargetRot.y = mTargetRot.y - speed * mSpeed * (800 / (float)Screen.width);
        m_TargetTran.rotation = Quaternion.Euler(mTargetRot);
        
        Messenger<bool>.Broadcast(EnumMessage.Room_Player_Position_Change.ToString(), false);
    }

    private void OnPress(bool pressed)
    {

        if (pressed)
        {
            mDirection = Direction.None;
            mDragSpeed = 0f;
            mTargetRot = m_TargetTran.eulerAngles;
            mAngleY = 0f;
            mTotalAngle = 0f;
            mInAutoRotate = false;
        }
        else
        {

            // Only a last drag step larger than 2 pixels starts auto-rotation; a slow release just
            // stops.
            if (Mathf.Abs(mDragSpeed) > mNeedForceSpeed)
            {
                mInAutoRotate = true;
                // On an 800-pixel screen with mDragSpeed 10 (drag right), the result is
                // -10*0.25*40 + 0.25*10 = -97.5. With -10 (drag left) it is 102.5. The sign
                // matches the Update branch for that direction.
                mAngleY = CalcAngleY(mDragSpeed, mSpeed, mAutoRotateModulus);
                if (mAngleY > 1000f)
                    mAngleY = 1000f;
                else if (mAngleY < -1000f)
                    mAngleY = -1000f;
                mTotalAngle = mAngleY;
                // The speed is kept as a magnitude because the direction branch in Update decides
                // which way to turn.
                mDragSpeed = Mathf.Abs(mDragSpeed);
                CalcTime = 0f;
            }
        }
    }

    /// <summary>
    /// 计算旋转的角度
    /// </summary>
    /// <param name="delta">屏幕空间上的滑动距离</param>
    /// <param name="speed">旋转时候镜头的倍速</param>
    /// <returns>返回旋转的角度</returns>
    private float CalcAngleY(float delta ,float speed,float autoRotateModulus)
    {
        delta *= (800 / (float)Screen.width);
        
        // The first term scales the swipe into the total turn angle. The second adds a small
        // positive amount of speed * |delta| whichever way the swipe went.
        return delta * -1 * speed * autoRotateModulus + speed * Mathf.Abs(delta * -1);
    }

    private Direction GetDirection(float x)
    {
        if (x > 0)
        {
            return Direction.Right;
        }

        return Direction.Left;
    }

    protected void Update()
    {
        if (mInAutoRotate)
        {
            CalcTime += Time.deltaTime;
            if (CalcTime >= FixedTime)
            {
                CalcTime = 0f;
                mTargetRot = m_TargetTran.localEulerAngles;
                // Progress runs from 0 toward 1 as mAngleY nears 0. Each step therefore equals
                // mDragSpeed * mSpeed * |mAngleY| / |mTotalAngle|, so the first step for speed 10
                // is 2.5 degrees and later steps shrink with the angle left.
                var progress = GetProgress();
                mTempRotateSpeed = Mathf.Lerp(mDragSpeed, 0, progress);
                mTempRotateSpeed *= mSpeed;

                if (mDirection == Direction.Left)
                {
                    if (mAngleY > 0)
                    {
                        mAngleY -= mTempRotateSpeed;
                        mTargetRot.y += mTempRotateSpeed;
                    }
                    else
                    {
                        // Once the remaining angle passes zero, it is set to 0, and the check
                        // below ends auto-rotation.
                        mAngleY = 0;
                    }
                }
                else
                {
                    if (mAngleY < 0)
                    {
                        mAngleY += mTempRotateSpeed;
                        mTargetRot.y -= mTempRotateSpeed;
                    }
                    else
                    {
                        mAngleY = 0;
                    }
                }

                m_TargetTran.localEulerAngles = mTargetRot;
                Messenger<bool>.Broadcast(EnumMessage.Room_Player_Position_Change.ToString(), false);
            }            
        }

        // This check runs every frame, even while the user is dragging, and clears the auto-rotate
        // flag whenever no angle is left.
        if (Mathf.Approximately(mAngleY, 0))
        {
            mInAutoRotate = false;
        }
    }

    private float GetProgress()
    {
        // mTotalAngle is set together with mInAutoRotate, and only when |mDragSpeed| > 2, so it is
        // never zero when this is called from Update.
        return 1f - Mathf.Abs(mAngleY) / Mathf.Abs(mTotalAngle);
    }
}
