/*
 * Each frame, shows m_GoTarget only while the target's top-left and bottom-right transforms lie
 * inside the bounds corners. SetBounds swaps in new bounds corners at any time. Each corner check
 * passes when either of its two transforms is missing, so an unset pair never hides the target.
 */
using UnityEngine;

public class UIBoundsShow : MonoBehaviour
{
	[SerializeField] private GameObject m_GoTarget;
	[SerializeField] private Transform m_TransTargetTL;
	[SerializeField] private Transform m_TransTargetBR;
	[SerializeField] private Transform m_TransBoundsTL;
	[SerializeField] private Transform m_TransBoundsBR;
	
	public GameObject Target { set {m_GoTarget = value;} }
	public Transform TransTargetTL { get { return m_TransTargetTL; } }
	public Transform TransTargetBR { get { return m_TransTargetBR; } }
	public void Update()
	{
		if(null != m_GoTarget)
		{
			m_GoTarget.SetActive(CheckBounds());
		}
	}

	public void SetBounds(Transform transTL, Transform transBR)
	{
		m_TransBoundsTL = transTL;
		m_TransBoundsBR = transBR;
	}

	private bool CheckBounds()
	{
		// The target is active only when both corner checks pass.
		return CheckTLBounds() && CheckBRBounds();
	}

	private bool CheckTLBounds()
	{
		if(null != m_TransBoundsTL && null != m_TransTargetTL)
		{
			// The top-left corner passes when it is at or right of the bounds' x and at or below
			// the bounds' y.
			bool bInTopBounds = (m_TransTargetTL.position.x >= m_TransBoundsTL.position.x);
			bool bInLeftBounds = (m_TransTargetTL.position.y <= m_TransBoundsTL.position.y);
			return bInTopBounds && bInLeftBounds;
		}
		return true;
	}
	private bool CheckBRBounds()
	{
		if(null != m_TransBoundsBR && null != m_TransTargetBR)
		{
			// The bottom-right corner passes when it is at or left of the bounds' x and at or
			// above the bounds' y.
			bool bInBottomBounds = (m_TransTargetBR.position.x <= m_TransBoundsBR.position.x);
			bool bInRightBounds = (m_TransTargetBR.position.y >= m_TransBoundsBR.position.y);
			return bInBottomBounds && bInRightBounds;
		}
		return true;
	}
}
