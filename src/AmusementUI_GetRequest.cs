/*
 * Shows an incoming amusement request from another role and sends the player's answer back to the
 * server. OnShowWnd takes an AmusementActionParam_GetRequest from the window data and fills the
 * name, sex and notice labels from it. Confirm walks the main player to the requested scene item
 * and accepts on arrival, or accepts at once if that item isn't found. Moving the joystick during
 * the walk refuses instead, and Cancel refuses directly. Each answer is one
 * GameMsg_C2S_DoAmusementAction carrying the accept flag, requester role ID and item index.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using UnityEngine;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;

public class AmusementUI_GetRequest : UIWnd
{
	[SerializeField]
	private UILabel m_RoleName;
	[SerializeField]
	private UILabel m_RoleSex;
	[SerializeField]
	private UILabel m_Info;

	/// <summary>
	/// Request payload. It is set only when a show carries ExData, and InitGetRequest reads it
	/// straight after.
	/// </summary>
	private AmusementActionParam_GetRequest m_Paran;
	/// <summary>
	/// Requester and item are copied out so that answers sent later, after the window has hidden,
	/// still name them.
	/// </summary>
	private uint m_RoleID;
	private byte m_ItemIndex;

	public override PrideLor.Client.Common.UIFlag UIID
	{
		get { return PrideLor.Client.Common.UIFlag.ui_amusementinvitedevice; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		// With no ExData the labels and IDs keep the values from the previous request.
		if (wndData != null && wndData.ExData != null) {
			// The cast throws if ExData holds any other type.
			m_Paran = (AmusementActionParam_GetRequest)wndData.ExData;
			InitGetRequest();
		}
		base.OnShowWnd(wndData);
	}

	private void InitGetRequest()
	{
		m_ItemIndex = m_Paran.m_ItemIndex;
		m_RoleID = m_Paran.m_RoleID;
		m_RoleName.text = m_Paran.m_RoleName;
		SetVIPColor(m_Paran.m_bIsVIP,m_Paran.m_nVIPLevel);
		// The sex value is turned into a tips key, so a value of 1 looks up "Amusement_Sex_1".
		m_RoleSex.text = SystemTips.GetTipsContent("Amusement_Sex_" + m_Paran.m_RoleSex.ToString());

		// The notice is a tips key with the target item's DeviceID appended, so notice N and
		// device 3 give key "N3". Without a scene or item the bare notice key is used.
		string content = m_Paran.m_Notice;
		if (CSceneBehaviour.Current != null)
		{
			ISceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(m_Paran.m_ItemIndex);
			if (sceneItem != null)
			{
				content += sceneItem.DeviceID;
			}
		}
		m_Info.text = SystemTips.GetTipsContent(content);
	}

	private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
	{
		// A role that is not VIP, or that is VIP at level 0, is coloured as level 0, with white as
		// the default colour for this window.
		ushort vipLevel = 0;
		if (bIsVIP && nVIPLevel > 0)
			vipLevel = nVIPLevel;
		m_RoleName.color = VIPData.GetVIPNameColor(vipLevel, new Color(1f, 1f, 1f, 1f));
	}

	private void OnClickInfoBtn()
	{
		MainLogic.RequestViewInfocard(m_RoleID);
	}

	private void OnClickConfirmBtn()
	{
		// Without a current scene no response is sent at all, and the window just hides.
		if (CSceneBehaviour.Current != null)
		{
			if (AmusementData.IsPhotoMode)
			{
				AmusementMgr.ShowPhotoMode(false);
			}
			ISceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(m_ItemIndex);
			if (sceneItem != null)
			{
				// The player's own pose is stopped before auto-moving to the item.
				if (AmusementData.m_MePoseID != 0)
				{
					AmusementMgr.RequestStopPose();
				}
				// Steering by joystick during the walk counts as refusing. ResponseRequest removes
				// this callback again.
				JoystickControl.Singletion.AddMoveCallBack(RefuseRequest);
				var player = CommonLogicData.MainPlayer;
				if (player != null && player.MovementMotor != null)
				{
					player.MovementMotor.StopAutoMove();
					// Walks to the item's centre until within its Distance, then AcceptRequest
					// runs as the arrival callback.
					player.MovementMotor.AutoMove(sceneItem.Center.position, sceneItem.Distance, AcceptRequest);
				}
			}
			else
			{
				// The item index no longer matches a scene object, so the request is accepted
				// without walking.
				AcceptRequest();
			}
		}
		// The window hides on every path. Callbacks still pending use the IDs copied into this
		// instance.
		UIMgr.HideUI(UIID);
	}

	private void OnClickCancelBtn()
	{
		RefuseRequest();
		UIMgr.HideUI(UIID);
	}

	private void AcceptRequest()
	{
		ResponseRequest(true);
	}

	private void RefuseRequest()
	{
		ResponseRequest(false);
	}

	private void ResponseRequest(bool accept)
	{
		// Unregistering first makes each answer one-shot, so a later joystick move can't send a
		// second, refusing response after an accept.
		JoystickControl.Singletion.CancelMoveCallBack(RefuseRequest);
		AmusementActionParam_Response param = new AmusementActionParam_Response();
		param.m_Accept = accept;
		param.m_RoleID = m_RoleID;
		param.m_ItemIndex = m_ItemIndex;
		NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction() { m_ActionType = param.ActionType, m_Param = param });
	}
	
}
