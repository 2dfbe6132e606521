/*
 * Relays input from this object by SendMessage: clicks go to the touch target, and presses and
 * drags go to the drag target. Targets without a handler cause no error, and an unset target drops
 * the event.
 */
using UnityEngine;

public class TouchCheck : MonoBehaviour
{
    private GameObject mTouchTarget;
    private GameObject mDragTarget;

    public void SetTarget(GameObject touchTarget, GameObject dragTarget)
    {
        mTouchTarget = touchTarget;
        mDragTarget = dragTarget;
    }

    void OnClick()
    {
        if (mTouchTarget != null)
        {
            mTouchTarget.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnPress(bool pressed)
    {
        if (mDragTarget != null)
        {
            mDragTarget.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (mDragTarget != null)
        {
            mDragTarget.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        }
    }
}
