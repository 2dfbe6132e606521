/*
 * Runs a dialog that renames a child. InitChangeName clears the input and stores the target
 * ChildAttr. Confirming checks for an entered name, then for an item of type 130491 held by the
 * main player. If the item is there, it sends GameMsg_C2S_ChangeChildName with the child ID and
 * the typed name, registered against MSG_S2C_ChangeChildNameRes. If not, a yes/no tip offers to
 * open the mall cart for that item id.
 */
using UnityEngine;

using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;

public class ChangeChildName : MonoBehaviour 
{
	
	[SerializeField]
	private UIInput m_InputName;
	
	private ChildAttr m_CurrentAttr;
	
	//修改名称
	public void InitChangeName(ChildAttr currentAttr)
	{
		// Clearing the field on each init keeps text typed for an earlier child from being sent
		// for this one.
		m_InputName.text = string.Empty;

		m_CurrentAttr = currentAttr;
	}
	
	private void OnClickCancelBtn()
	{
		this.gameObject.SetActive(false);
	}
	
	private void OnClickConfirmBtn()
	{
		if(!string.IsNullOrEmpty(m_InputName.text))
		{
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if(null != mainPlayer)
			{
				CItemBase item = mainPlayer.RoleItem.GetItemByType(130491u);
				if(null != item)
				{
					MsgSender.SendMsg<GameMsg_C2S_ChangeChildName>(delegate(GameMsg_C2S_ChangeChildName msg)
					{
						if(null != msg && null != m_CurrentAttr)
						{
							msg.m_ChildID = m_CurrentAttr.ChildID;
							msg.m_strChildName = m_InputName.text;
						}
						
					}, new GameMsgType[]{GameMsgType.MSG_S2C_ChangeChildNameRes});
				}
				else
				{
					TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("World_NoChangeNameCard"),SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (uint)130491);
				}
			}
			else
			{
				Debug.LogError("PersonalBoard_Information OnChangeName, NewPlayer can not be null.");
			}
		}
		else
		{
			string tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("CreateRole_EmptyNick");
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
	}
	
	private void OnGotoMallCart(object idObj)
	{
		// The boxed uint passed to ShowYesNoTipsBox comes back here, so the unboxing cast needs
		// exactly a uint and would throw on a boxed int.
		uint id = (uint)idObj;

		CartControl.CallMallCart(CartControl.CartType.Item, new System.Collections.Generic.List<uint>(){id});
	}
}
