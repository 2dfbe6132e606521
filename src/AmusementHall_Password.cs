/*
 * Password prompt for a locked room. It stores the room id from the server's request and sends the
 * enter request on confirm. Text containing Chinese characters shows a tip instead and leaves the
 * panel open.
 */
using UnityEngine;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;

public class AmusementHall_Password : MonoBehaviour
{
	[SerializeField] private AmusementHall_Control m_Control;
	[SerializeField] private UIInput m_InputPwd;
	private uint m_RoomId;

	public void InitPwd(uint roomId)
	{
		m_RoomId = roomId;
		m_InputPwd.text = string.Empty;
	}
	
	private void OnClickConfirmBtn()
	{
		if(!CommonFunc.HasChinese(m_InputPwd.text))
		{
			m_Control.RequestEnterRoom(m_RoomId, m_InputPwd.text);
			gameObject.SetActive(false);
		}
		else
		{
			string strContent = SystemTips.GetTipsContent("Login_RegChinesePwd");
			TipsBoxMgr.ShowOKTipsBox(strContent);
		}
	}
	
	private void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
