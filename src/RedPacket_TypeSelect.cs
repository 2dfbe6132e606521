/*
 * A type button: a click asks the manager given through OnStart to switch to m_Type, and does
 * nothing before OnStart runs.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.RedPacket;

public class RedPacket_TypeSelect : DragpanelItem
{
	[SerializeField]
	private RedPacketType m_Type;
	[SerializeField]
	private UILabel m_Label;
	[SerializeField]
	private UISprite m_SelectSpr;
	private RedPacket_TypeMgr m_Mgr;

	private void OnClickType()
	{
		if (m_Mgr != null)
		{
			m_Mgr.OnClickType(m_Type);
		}
	}

	public void OnStart(RedPacket_TypeMgr Mgr)
	{
		m_Mgr = Mgr;
	}
}
