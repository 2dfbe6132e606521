/*
 * Represents one selectable studio type: SetState shows or hides the m_Select object and keeps the
 * flag, and a click sends an event name for that type, then passes the type and the stored flag to
 * m_CrateCtrl.
 */
using UnityEngine;

public class StudioUI_CreateItem : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Select;
	[SerializeField]
	private PrideLor.Client.Common.StudioType m_Type;
	[SerializeField]
	private StudioUI_CreateCtrl m_CrateCtrl;
	private bool m_bActive;

	public void SetState(bool active)
	{
		// The flag is kept so that a later click reports this same state.
		m_bActive = active;
		m_Select.SetActive (m_bActive);
	}

	private void OnBtnClickEvent()
	{
		if (m_Type == PrideLor.Client.Common.StudioType.Single) 
		{
			GlobalFunc.SendUmengEventName("guangying_msg_single");
		}
		else if (m_Type == PrideLor.Client.Common.StudioType.Multiple)
		{
			GlobalFunc.SendUmengEventName("guangying_msg_team");
		}
		else if (m_Type == PrideLor.Client.Common.StudioType.Lover)
		{
			GlobalFunc.SendUmengEventName("guangying_gsg_lovers");
		}

		// If no controller is assigned, a click only sends the event name.
		if (m_CrateCtrl != null)
		{
			m_CrateCtrl.OnItemClickEvent (m_Type, m_bActive);
		}
	}

	public PrideLor.Client.Common.StudioType GetStudioType()
	{
		return m_Type;
 	}
}
