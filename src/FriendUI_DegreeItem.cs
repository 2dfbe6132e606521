/*
 * Fills one condition row with its name and progress text, shows the finished marker when
 * finished, and enables the image button only for finished conditions.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using UnityEngine;


public class FriendUI_DegreeItem : DragpanelItem {
	
	[SerializeField]
	private UILabel m_ConditionName;
	
	[SerializeField]
	private UILabel m_Progress;
	
	[SerializeField]
	private GameObject m_FinishSpr;
	
	[SerializeField]
	private UIImageButton m_ImageButton;
	
	[SerializeField]
	private BoxCollider m_Collider;
	
	public void InitData(string name,string progress,bool finished)
	{
		UIUtils.LabelShow(m_ConditionName,name);
		UIUtils.LabelShow(m_Progress,progress);
		UIUtils.SetActive(m_FinishSpr,finished);
		if(m_ImageButton!=null)
		{
			m_ImageButton.isEnabled = finished;
		}
		if(m_Collider!=null)
		{
			// The collider is enabled on every fill, finished or not, so a recycled row keeps
			// taking input.
			m_Collider.enabled=true;
		}
	}
}
