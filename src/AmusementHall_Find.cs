/*
 * Room-id search panel: a parsable unsigned id is sent as a try-enter request, empty or
 * non-numeric input is dropped, and the panel closes either way.
 */
using UnityEngine;

public class AmusementHall_Find : MonoBehaviour
{
	[SerializeField] private AmusementHall_Control m_Control;
	[SerializeField] private UIInput m_InputRoomId;

	public void InitFind()
	{
		m_InputRoomId.text = string.Empty;
	}

	private void OnClickFindBtn()
	{
		uint room;
		if(uint.TryParse(m_InputRoomId.text, out room))
		{
			m_Control.RequestTryEnterRoomNormal(room);
		}
		
		gameObject.SetActive(false);
	}
	
	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
