/*
 * Manages the loaders for the card's slots. Load starts each loader with the equipped id for its
 * type and yields until m_LoadingCount, kept by OnLoadStateChange, falls back to zero. When the
 * background slot finishes, its BusinessCardBgConfig is handed to m_BusinessCardChange. Server
 * equip messages reload the matching slot, and unlock messages refresh the tips marker. The editor
 * is created on first use and given the same loader array.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.BusinessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.BusinessCard;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class BusinessCardMain : NetMonoBehaviour
{
	void Start ()
	{
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_BusinessCardEquip, OnBusinessCardEquip);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_BusinessCardUnlockCard, OnBusinessCardUnlockCard);
	}

	/// <summary>
	/// Uses BusinessCardData.CurrentEquitCard and waits one frame at a time while any loader is
	/// busy.
	/// </summary>
	public IEnumerator Load ()
	{
		StartLoader (BusinessCardData.CurrentEquitCard);

		while (IsLoading)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Same as the overload above, but takes the given type-to-id mapping instead of the current
	/// equipped cards.
	/// </summary>
	public IEnumerator Load (Dictionary<EBusinessCardType, uint> equip)
	{
		StartLoader (equip);

		while (IsLoading)
		{
			yield return null;
		}
	}

	public void Release ()
	{
		BusinessCardLoader item = null;
		for (int i = 0, max = (null != m_Loader ? m_Loader.Length : 0); i < max; i++)
		{
			item = m_Loader [i];
			if (null == item) continue;

			// Clears the background switcher's config before the background loader destroys the
			// object it came from.
			if (null != m_BusinessCardChange && item.CardType == EBusinessCardType.Background)
			{
				m_BusinessCardChange.ReplaceBg (null);
			}

			item.Release ();
		}
	}

	public void Show (bool isShow)
	{
		// Stored so that loaders finishing later apply the same visibility.
		m_IsShow = isShow;

		BusinessCardLoader item = null;
		for (int i = 0, max = (null != m_Loader ? m_Loader.Length : 0); i < max; i++)
		{
			item = m_Loader [i];
			if (null == item) continue;

			UIUtils.SetActive (item.LoadedGO, isShow);
		}
		RefreshTips ();
	}

	private bool IsLoading
	{
		get { return (m_LoadingCount > 0); }
	}

	private void RefreshTips ()
	{
		UIUtils.SetActive (m_GoTips, BusinessCardData.HasTips ());
	}

	private void StartLoader (Dictionary<EBusinessCardType, uint> equip)
	{
		BusinessCardLoader item = null;
		for (int i = 0, length = (null != m_Loader ? m_Loader.Length : 0); i < length; i++)
		{
			item = m_Loader [i];
			if (null == item) continue;

			item.OnLoadStateChange = OnLoadStateChange;
			// Types missing from the mapping, or a null mapping, get id 0; for example, a mapping
			// with only Background sends 0 to every other slot.
			item.ShowId ((null != equip && equip.ContainsKey (item.CardType)) ? equip [item.CardType] : 0);
		}
		// The editor button appears only when the BusinessCard function switch is on.
		UIUtils.SetActive (m_GoEditor, SystemManager.SysMgr.GetFunctionState (FunctionSwitch.BusinessCard));

		RefreshTips ();
	}

	private void OnLoadStateChange (BusinessCardLoader loader, bool isLoading)
	{
		if (isLoading)
		{
			m_LoadingCount++;
		}
		else
		{
			if (null != m_BusinessCardChange && null != loader && loader.CardType == EBusinessCardType.Background && null != loader.LoadedGO)
			{
				m_BusinessCardChange.ReplaceBg (loader.LoadedGO.GetComponent<BusinessCardBgConfig> ());
			}
			m_LoadingCount--;
			// An unmatched end notification would drive the count negative; it is clamped to 0 so
			// IsLoading stays correct.
			if (m_LoadingCount < 0)
			{
				Debug.LogWarning ("BusinessCardMain.OnLoadStateChange m_LoadingCount should larger than 0");
				m_LoadingCount = 0;
			}
			if (null != loader)
			{
				// Newly loaded objects take the visibility last set through Show.
				UIUtils.SetActive (loader.LoadedGO, m_IsShow);
			}
		}
	}

	private void OnBusinessCardEquip (GameMsgBase Msg)
	{
		GameMsg_S2C_BusinessCardEquip msg = Msg as GameMsg_S2C_BusinessCardEquip;
		if (null != msg)
		{
			BusinessCardLoader item = null;
			for (int i = 0, length = (null != m_Loader ? m_Loader.Length : 0); i < length; i++)
			{
				item = m_Loader [i];
				// Only loaders whose type matches the message's slot reload, using the newly
				// equipped id.
				if (null == item || item.CardType != msg.m_CardType) continue;

				item.ShowId (msg.m_nCardID);
			}
		}
	}

	private void OnBusinessCardUnlockCard (GameMsgBase Msg)
	{
		RefreshTips ();
	}

	private void OnClickEditor ()
	{
		if (null == m_Editor)
		{
			// Created once on the first click and reused afterwards.
			m_Editor = m_EditorCtrl.CreateItemPrefab<BusinessCardEditorCtrl> ();
			if (null != m_Editor)
			{
				m_Editor.CardList = m_Loader;
			}
		}

		if (null != m_Editor)
		{
			m_Editor.IsShow = true;
		}
	}

	[SerializeField] private BusinessCardBgChange m_BusinessCardChange;
	[SerializeField] private BusinessCardLoader[] m_Loader;
	[SerializeField] private GameObject m_GoEditor;
	[SerializeField] private GameObject m_GoTips;
	[SerializeField] private CreatePrefab m_EditorCtrl;
	private BusinessCardEditorCtrl m_Editor;
	private int m_LoadingCount = 0;
	private bool m_IsShow;
}
