/*
 * After a root scale change, centres this object between two corner objects and fits a BoxCollider
 * to the on-screen distance between them. OnRootChangeScale starts a coroutine that waits for the
 * end of the frame, so the corners have their final positions for that frame. Nothing happens
 * unless both corners are set.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Extern/UIAreaAnchor")]
public class UIAreaAnchor : MonoBehaviour
{
	[SerializeField] private GameObject m_LeftTop;
	[SerializeField] private GameObject m_RightBotton;
	[SerializeField] private Camera m_SourceCamera;
	
	private void OnRootChangeScale()
	{
		StartCoroutine(OnAnchorChagePos());
	}

	IEnumerator OnAnchorChagePos()
	{
		// Waiting until the end of the frame lets this frame's repositioning of the corners finish
		// before they are read.
		yield return new WaitForEndOfFrame();
		if(null != m_LeftTop && null != m_RightBotton)
		{
			Vector3 NewPos = transform.position;
			NewPos.x = (m_LeftTop.transform.position.x + m_RightBotton.transform.position.x) / 2;
			NewPos.y = (m_LeftTop.transform.position.y + m_RightBotton.transform.position.y) / 2;
			NewPos.z = (m_LeftTop.transform.position.z + m_RightBotton.transform.position.z) / 2;
			
			Vector3 screenPosLt = m_SourceCamera.WorldToScreenPoint(m_LeftTop.transform.position);
			Vector3 screenPosRb = m_SourceCamera.WorldToScreenPoint(m_RightBotton.transform.position);
			
			Vector3 BoundsSize = new Vector3(0,0,1);
			// The collider size is taken in screen pixels from m_SourceCamera. For example,
			// corners projected to (100,400) and (300,100) give a size of (200,300,1).
			BoundsSize.x = Mathf.Abs(screenPosLt.x - screenPosRb.x);
			BoundsSize.y = Mathf.Abs(screenPosLt.y - screenPosRb.y);
			
			BoxCollider BdComponent = GetComponent<BoxCollider>();
			if(null == BdComponent)
			{
				// A collider is added on the first run if the object has none.
				BdComponent = gameObject.AddComponent<BoxCollider>();
			}
			BdComponent.size = BoundsSize;
			
			transform.position = NewPos;
		}
	}
}
