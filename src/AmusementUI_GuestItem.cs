/*
 * A cell in the amusement guest grid that shows one guest's name, VIP colour and an optional
 * position badge. The grid drives it through OnCellCreate, where attach data gives the control to
 * message and the drag panel, then OnCellAdd to set the font, and OnCellShow with the
 * AmusementPlayer to display. SetGuestItem redraws only when the player object, role ID or name
 * differs from the cached one. The menu hook starts hidden in Start and is toggled from outside
 * through EnableMenuHook.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Amusement;
using System.Collections.Generic;
using UnityEngine;

public class AmusementUI_GuestItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_Guest;
	[SerializeField]
	private UIButtonMessage m_Button;
	[SerializeField]
	private UIDragPanelContents m_DragContent;
	[SerializeField]
	private GameObject m_objMenuHook;
	[SerializeField]
	private UISprite m_picGuestPosition;

	private AmusementUI_Control m_Control;

	public AmusementPlayer m_GuestInfo;
	public uint m_GuestId;
	/// <summary>
	/// Starts empty rather than null so the Equals check in SetGuestItem can always run.
	/// </summary>
	private string m_GuestRoleName = string.Empty;

	private void Start()
	{
		EnableMenuHook(false);
	}

	public void SetGuestItem(AmusementPlayer info)
	{
		// Redraw is skipped when object, ID and name all match. A change in VIP data alone
		// therefore does not recolour the name.
		if (m_GuestInfo == null || m_GuestInfo != info || m_GuestId != info.m_RoleId || !m_GuestRoleName.Equals(info.m_RoleName))
		{
			if (info == null)
			{
				Debug.Log("Set Guest Item Error: info is null");
				return;
			}
			m_Guest.text = info.m_RoleName;
			SetVIPColor(info.m_IsVIP, info.m_VIPLevel);
			m_GuestId = info.m_RoleId;
			m_GuestInfo = info;
			m_GuestRoleName = info.m_RoleName;

			if (m_picGuestPosition != null)
			{
				// The main-player badge takes precedence over the teacher badge. Any other guest
				// has the badge hidden.
				bool isShow = false;
				if (CommonLogicData.IsMainPlayer(info.m_RoleId))
				{
					isShow = true;
					m_picGuestPosition.spriteName = "titai_zj";
				}
				else if (info.m_DanceGroupPos == (int)EDanceGroupPos.DanceGroupPos_Teacher)
				{
					isShow = true;
					m_picGuestPosition.spriteName = "wt_4";
				}
				else
				{
					isShow = false;
				}
				// Resizes the sprite to the newly chosen image before showing or hiding it.
				m_picGuestPosition.MakePixelPerfect();
				m_picGuestPosition.gameObject.SetActive(isShow);
			}
		}
	}

	public void SetBtnMessageTarget(GameObject targetObj)
	{
		if (m_Button != null)
		{
			m_Button.target = targetObj;
		}
		else
		{
			Debug.LogError("AmusementUI_GuestItem SetBtnMessageTarget,m_Button can not be null.");
		}
	}

	public void SetUIDraggablePanel(UIDraggablePanel dragPanel)
	{
		if (m_DragContent != null)
		{
			m_DragContent.draggablePanel = dragPanel;
		}
		else
		{
			Debug.LogError("AmusementUI_GuestItem SetUIDraggablePanel,m_DragContent can not be null.");
		}
	}

	private void OnCellCreate(List<object> attachData)
	{
		// Index 0 must be the AmusementUI_Control and index 1 the UIDraggablePanel, the order
		// AmusementUI_GuestList.Awake attaches them in. Any other order makes these casts throw.
		m_Control = (AmusementUI_Control)attachData[0];
		// Button clicks on this cell are sent to the control's GameObject.
		SetBtnMessageTarget(m_Control.gameObject);
		UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
		SetUIDraggablePanel(dragPanel);
	}

	private void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}

	private void OnCellShow(object refreshData)
	{
		AmusementPlayer info = (AmusementPlayer)refreshData;
		SetGuestItem(info);
	}

	private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
	{
		ushort vipLevel = 0;
		if (bIsVIP && nVIPLevel > 0)
			vipLevel = nVIPLevel;
		// Uses black as the default colour for guests in the list.
		m_Guest.color = VIPData.GetVIPNameColor(vipLevel, new Color(0f, 0f, 0f, 1f));
	}

	public void EnableMenuHook(bool isEnable)
	{
		if (m_objMenuHook != null)
		{
			m_objMenuHook.SetActive(isEnable);
		}
		else
		{
			Debug.LogError("AmusementUI_GuestItem EnableMenuHook,m_objMenuHook can not be null.");
		}
	}
}
