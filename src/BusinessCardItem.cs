/*
 * Shows one business card in a grid cell: its name and icon from a BusinessCardBaseConfig, plus
 * overlays for tips, equipped, locked and unlock-preview states. InitItem caches the config's id,
 * type and condition, frees the previous icon, loads the new one and then calls RefreshItem, which
 * reads every state from BusinessCardData. Clicks go to the BusinessCardEditorCtrl passed in
 * through SetOverlappedItemCtrl for previewing and equipping. Unlock clicks show condition text,
 * and for exchange conditions a confirm box sends the unlock request.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.BusinessCard;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.BusinessCard;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class BusinessCardItem : OverlappedItemBase
{
	public override void InitItem (object data)
	{
		m_Config = data as BusinessCardBaseConfig;

		// Frees the icon of whatever card this reused cell showed before, before the new one
		// loads.
		Release ();

		// If the data is not a BusinessCardBaseConfig, the id, type and condition keep their
		// earlier values and only the refresh runs.
		if (null != m_Config)
		{
			m_Id = m_Config.m_nID;
			m_CardType = m_Config.m_nType;
			m_ConditionType = m_Config.m_nCondition;
			UIUtils.LabelShow (m_LblName, m_Config.m_nName);
			if (null != m_Icon)
			{
				// An empty icon name hides the icon, but LoadIcon is still called with it.
				m_Icon.IsShow = !string.IsNullOrEmpty (m_Config.m_IconName);
				m_Icon.LoadIcon (m_Config.m_IconName);
			}
		}

		RefreshItem ();
	}

	public override void RefreshItem ()
	{
		UIUtils.SetActive (m_GoTips, BusinessCardData.HasTips (m_Id));

		// The checkmark appears only when this card is the id equipped for its own card type.
		UIUtils.SetActive (m_GoCheckState, BusinessCardData.GetEquipId (m_CardType) == m_Id);

		bool isUnlock = BusinessCardData.IsUnlock (m_Id);
		UIUtils.SetActive (m_GoLock, !isUnlock);

		// The unlock overlay appears only on a locked card that the editor is currently
		// previewing; unlocked cards, or a cell with no editor, hide it.
		if (!isUnlock && null != m_List)
		{
			UIUtils.SetActive (m_GoUnlock, m_List.PreviewId == m_Id);
		}
		else
		{
			UIUtils.SetActive (m_GoUnlock, false);
		}
	}

	public override void DestroyItem ()
	{
		Release ();
	}

	public override void SetOverlappedItemCtrl (object ctrl, UISimpleGrid grid)
	{
		// Any other controller type leaves m_List null, so the click handlers only log warnings.
		m_List = ctrl as BusinessCardEditorCtrl;
	}

	private void Release ()
	{
		if (null != m_Icon)
		{
			m_Icon.RelaseIcon ();
		}
	}

	private void OnClickSelect ()
	{
		// Locked cards cannot be equipped; a tip box explains this instead.
		if (!BusinessCardData.IsUnlock (m_Id))
		{
			TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent ("BusinessCard_Equip_Lock"));
		}
		else if (null != m_List)
		{
			m_List.RequireEquip (m_Id);
		}
		else
		{
			Debug.LogWarning ("PersonalBoard_BusinessCardItem.OnClickSelect m_List can not be null");
		}
	}

	private void OnClick ()
	{
		if (null != m_List)
		{
			m_List.PreviewCard (m_Id);
		}
		else
		{
			Debug.LogWarning ("PersonalBoard_BusinessCardItem.OnClick m_List can not be null");
		}
	}

	private void OnClickUnlock ()
	{
		object[] tipsArgs = null;

		// For id 0 or an already unlocked card, tipsArgs stays null and the tip text is formatted
		// without arguments.
		if (m_Id > 0 &&
			!BusinessCardData.IsUnlock (m_Id))
		{
			ICondition condition = null;
			condition = BusinessCardData.GetCondition (m_Id) as ICondition;
			if (null != condition)
			{
				tipsArgs = condition.TipsArgs;
			}
		}
		// The condition's numeric value is appended to the tip key, so each condition type has its
		// own text. Only the two exchange types offer a confirm that leads to OnConfirmUnlock; the
		// others just describe the condition.
		if (EBusinessCardConditionType.Exchange == m_ConditionType ||
			EBusinessCardConditionType.ExchangMore == m_ConditionType)
		{
			TipsBoxMgr.ShowYesNoTipsBox (SystemTips.GetTipsContent ("BusinessCard_ConfirmUnlock" + (ushort)m_ConditionType, tipsArgs), OnConfirmUnlock, null);
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent ("BusinessCard_ConfirmCondition" + (ushort)m_ConditionType, tipsArgs));
		}
	}

	private void OnConfirmUnlock ()
	{
		// The callback fills in the card id on the outgoing message, which is sent together with
		// the unlock message type that BusinessCardMain also handles.
		MsgSender.SendMsg (new Callback<GameMsg_C2S_ActiveUnLockBuinessCard> ((GameMsg_C2S_ActiveUnLockBuinessCard msg) => {
			if (null != msg)
			{
				msg.m_nCardID = m_Id;
			}
		}), GameMsgType.MSG_S2C_BusinessCardUnlockCard);
	}

	[SerializeField] private UIIcon m_Icon;
	[SerializeField] private UILabel m_LblName;
	[SerializeField] private GameObject m_GoCheckState;
	[SerializeField] private GameObject m_GoUnlock;
	[SerializeField] private GameObject m_GoTips;
	[SerializeField] private GameObject m_GoLock;
	private BusinessCardBaseConfig m_Config;
	private BusinessCardEditorCtrl m_List;
	private uint m_Id = 0;
	private EBusinessCardType m_CardType = EBusinessCardType.Max;
	private EBusinessCardConditionType m_ConditionType = EBusinessCardConditionType.None;
}
