/*
 * Arms a guide hotspot: SetColliderEnable turns the collider and frame on or off and stores a
 * callback, then the first press-down runs the callback and disarms both, while releases are
 * ignored.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class StarShowGuideDragCheck : MonoBehaviour 
{
    [SerializeField]
    private BoxCollider mCollider;
    [SerializeField]
    private GameObject mFrameObj;
    private Callback mCallback;

    private bool Enabled
    {
        set
        {
            if (mCollider != null)
            {
                mCollider.enabled = value;
            }
            if (mFrameObj != null)
            {
                mFrameObj.gameObject.SetActive(value);
            }
        } 
    }

	public void SetColliderEnable(bool isEnable, Callback cb)
    {
		Enabled = isEnable;
		mCallback = cb;
	}

	private void OnPress(bool pressed)
    {
		if (!pressed)
		{
			return;
		}
        if (mCallback != null) 
        {
			mCallback();
		}
		Enabled = false;
	}
}
