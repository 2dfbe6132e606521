/*
 * Shows the main player's three currency values, Pt, PtBind and Money, in labels. Awake registers
 * a server-message handler for each value, and each handler re-reads only its own value from the
 * cached attributes, ignoring the message body. Start refreshes all three by default, and OnEnable
 * can refresh them too.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using UnityEngine;

public class GlobMoneyCtrl : NetMonoBehaviour
{
	[SerializeField]
	private bool m_RefreshOnStart = true;
	
	[SerializeField]
	private bool m_RefreshOnEnable;
	
	[SerializeField]
	private UILabel m_LabelPlayerMB;
	
	[SerializeField]
	private UILabel m_LabelPlayerMBind;
	
	[SerializeField]
	private UILabel m_LabelPlayerGold;
	
	private PlayerAttr m_MainAttrCache;
	
	/// <summary>
	/// Cached from the main player once it exists; until then each access returns null and every
	/// refresh is skipped.
	/// </summary>
	public PlayerAttr TargetAttr
	{
		get{
			if(m_MainAttrCache == null && CommonLogicData.MainPlayer != null)
			{
				m_MainAttrCache = CommonLogicData.MainPlayer.RoleAttr;
			}
			return m_MainAttrCache;
		}
	}
	
	/// <summary>
	/// Registered in Awake, so messages arriving before Start still update the labels.
	/// </summary>
	private void Awake()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
	}
	
	private void Start()
	{
		if(m_RefreshOnStart)
		{
			RefreshAll();
		}
		
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		if(m_RefreshOnEnable)
		{
			RefreshAll();
		}
	}
	
// public
	public void RefreshAll()
	{
		RefreshPt();
		RefreshPtBind();
		RefreshMoney();
	}
	
	public void RefreshPt()
	{
		if(TargetAttr != null)
		{
			UIUtils.LabelShow(m_LabelPlayerMB, TargetAttr.Pt.ToString());
		}
	}
	
	public void RefreshPtBind()
	{
		if(TargetAttr != null)
		{
			UIUtils.LabelShow(m_LabelPlayerMBind, TargetAttr.PtBind.ToString());
		}
	}
	
	public void RefreshMoney()
	{
		if(TargetAttr != null)
		{
			UIUtils.LabelShow(m_LabelPlayerGold, TargetAttr.Money.ToString());
		}	
	}
	
	
	
// private
	
	private void OnRefreshPtBind(GameMsgBase Msg)
	{
		RefreshPtBind();
	}
	
	private void OnRefreshMoney(GameMsgBase Msg)
	{
		RefreshMoney();
	}
	
	private void OnRefreshPt(GameMsgBase Msg)
	{
		RefreshPt();
	}
	
	
}
