/*
 * Keeps a BoxCollider centred where it started in the parent's space while this object moves, by
 * shifting the centre opposite to the object's local x and y offset. It needs a BoxCollider on the
 * same object when Start runs.
 */
using UnityEngine;

public class UIDragablePanelColiderAdjust : MonoBehaviour 
{
	private Transform mTrans;
	private Vector3 mTransBeginPos;
	private BoxCollider mBoxCollider;
	private Vector3 mColliderBeginPos;
	// Use this for initialization
	void Start () 
	{
		mTrans = transform;
		mTransBeginPos = mTrans.localPosition;
		mBoxCollider = GetComponent<BoxCollider>();
		mColliderBeginPos = mBoxCollider.center;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(null != mTrans)
		{
			Vector3 colliderCenter = mBoxCollider.center;
			// For example, a move of +50 on local x moves the centre by -50. The z value is left
			// as it is.
			colliderCenter.x = mColliderBeginPos.x +
				(mTransBeginPos.x - mTrans.localPosition.x);
			colliderCenter.y = mColliderBeginPos.y +
				(mTransBeginPos.y - mTrans.localPosition.y);
			mBoxCollider.center = colliderCenter;
		}
	}
}
