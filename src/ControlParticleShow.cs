/*
 * Hides a linked particle object whenever this widget extends beyond the vertical clip area of the
 * UIPanel on its parent or grandparent, and shows it otherwise.
 */
using UnityEngine;

public class ControlParticleShow : MonoBehaviour
{

	UIPanel				m_BasePanel;
	
	float				m_ParentRange;
	
	float				m_ParentCenter;
	
	float				m_LocalPositionY;
	
	float				m_SelfSize;
	
	BoxCollider			m_BoxCollider;
	
	GameObject			m_VipParticle;
	
	//-----------------------------------------------
	void Start () 
	{
	
		m_BoxCollider = this.gameObject.GetComponent<BoxCollider>();
	}
	
	/// <summary>
	/// Sets the particle.
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	public void SetVipParticle( GameObject obj )
	{
		m_VipParticle = obj ;
		
		// The panel is found only here, so this must be called after the object has its final
		// parent.
		m_BasePanel = this.transform.parent.transform.GetComponent<UIPanel>() ;
		if(m_BasePanel == null)
		{
			m_BasePanel = this.transform.parent.transform.parent.transform.GetComponent<UIPanel>() ;
		}
		
		m_SelfSize = 0;
	}

	
	void Update () 
	{
		if(m_VipParticle == null)
		{
			return ;
		}
		
		if(m_VipParticle != null && m_BasePanel != null)
		{
			if(m_BoxCollider != null)
			{
				// Without a BoxCollider the size stays 0 and only the widget's centre point is
				// tested.
				m_SelfSize = m_BoxCollider.size.y ;
			}
			m_ParentRange = m_BasePanel.clipRange.w ;
			
			m_ParentCenter = m_BasePanel.clipRange.y ;
			
			m_LocalPositionY = this.transform.localPosition.y ;
			
			// Distance from the clip centre plus half the height is compared with half the clip
			// height: with centre 0, clip height 200, y 90 and size 40, 90+20 exceeds 100, so the
			// particle is hidden.
			if(Mathf.Abs(m_ParentCenter - m_LocalPositionY)  + Mathf.Abs(m_SelfSize/2) > m_ParentRange/2 )
			{
				m_VipParticle.SetActive(false);
			}
			else
			{
				m_VipParticle.SetActive(true) ;
			}
		}
	}
}
