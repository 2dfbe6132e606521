/*
 * Drives the detail page for an office announcement. Show fills the title, content and difficulty
 * markers from guide text or static announcement data, then refreshes the rare-rate label, the
 * execute button and the friend slots. Choosing friends hides this page and hands the current list
 * to the choose control, which calls OnChooseFriends with the result. m_FriendList is the shared
 * state: when it is null or empty, execute is disabled and every slot shows empty. Executing a
 * real announcement checks the passport and friend cards, then sends the friends' role ids with
 * the computed rare rate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;

public class StarShowAnnounceDetailCtrl : NetMonoBehaviour 
{
	[SerializeField] private GameObject[] m_GoDifficulty = null;
	[SerializeField] private UILabel m_LblTitle = null;
	[SerializeField] private UILabel m_LblGetRare = null;
	[SerializeField] private UIMultiLable m_LblDetail = null;
	[SerializeField] private UIImageButton m_BtnExcute = null;
	[SerializeField] private StarShowAnnounceChooseCtrl m_ChooseCtrl = null;
	[SerializeField] private StarShowAnnounceDetailItem[] m_Friends = null;
	[SerializeField] private StarShowGuideMgr m_StarShowGuideMgr = null;
	
	StarShowOfficeAnnounceInfo m_Info = null;
	List<FriendInfo> m_FriendList = null;
	StarShowAnnounceCtrl m_Ctrl = null;
	int m_AddOnNeedStar = 0;

	public StarShowOfficeAnnounceInfo CurInfo { get { return m_Info; } }

	#region MonoBehaviour
	/// <summary>
	/// Hide runs whenever the object goes inactive, so each slot stops its photo load and releases
	/// its photo. This also happens when OnClickFriend deactivates the page.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
		Hide();
	}

	void Start()
	{
		// The refresh-activity handler is added in Start, so it exists only after the first
		// activation of this object.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_RefreshActivityRes, OnRefreshActivity);
	}
	#endregion

	/// <summary>
	/// ctrl and addOnNeedStar are stored even when info is null, but a null info leaves the page as
	/// it is. A non-null info clears the friend list, so the page opens with execute disabled,
	/// every slot empty and the rate computed for no friends.
	/// </summary>
	public void Show(StarShowOfficeAnnounceInfo info, StarShowAnnounceCtrl ctrl, int addOnNeedStar)
	{
		m_Ctrl = ctrl;
		m_AddOnNeedStar = addOnNeedStar;

		if (info != null)
		{
			m_FriendList = null;
			m_Info = info;
			gameObject.SetActive(true);

			if (m_Info.m_IsGuide)
			{
				// Level 255 is larger than any marker index, so a guide announcement lights every
				// difficulty marker.
				RefreshAnnounceInfo(StarShowData.GetGuideAnnTitle(), StarShowData.GetGuideAnnContent(), 255);
			}
			else
			{
				CStarShowDataMgr manger = StaticData.StarShowDataMgr;
				if (manger != null)
				{
					CStarShowAnnounceInfo announceInfo = manger.GetAnnounceInfoById(info.m_nAnnounceId);
					if (announceInfo != null)
					{
						// If the manager or the lookup by id returns null, the title, content and
						// markers keep what the previous announcement set.
						RefreshAnnounceInfo(announceInfo.Title, announceInfo.Content, announceInfo.Level);
					}
				}
			}

			RefreshRate();
			RefreshExcute();
			RefreshFriends();
		}
	}

	/// <summary>
	/// Slot i shows the i-th chosen friend, and any further slots show empty. For example, two
	/// friends and three slots give friends in slots 0 and 1 and an empty slot 2.
	/// </summary>
	void RefreshFriends()
	{
		if (m_Friends != null)
		{
			StarShowAnnounceDetailItem item = null;
			for (int i = 0; i < m_Friends.Length; i++)
			{
				item = m_Friends[i];
				if (m_FriendList != null && i < m_FriendList.Count)
				{
					item.ShowFriend(m_FriendList[i]);
				}
				else
				{
					item.ShowEmpty();
				}
			}
		}
	}

	void RefreshExcute()
	{
		if (m_BtnExcute != null)
		{
			m_BtnExcute.isEnabled = HasFriend();
		}
	}

	bool HasFriend()
	{
		return m_FriendList != null && m_FriendList.Count > 0;
	}

	void RefreshRate()
	{
		if (m_LblGetRare != null && m_Info != null)
		{
			// The label and OnClickExcute call GetAllRareRate with the same three inputs, so the
			// rate that is sent matches the rate on screen.
			m_LblGetRare.text = StarShowData.GetAllRareRate(m_FriendList, m_Info.m_nType, m_AddOnNeedStar) + SystemTips.GetTipsContent("All_PercentSign");
		}
	}

	void RefreshAnnounceInfo(string title, string content, byte level)
	{
		if (m_LblTitle != null)
		{
			m_LblTitle.text = title;
		}
		
		if (m_LblDetail != null)
		{
			m_LblDetail.Text = content;
		}

		if (m_GoDifficulty != null)
		{
			GameObject go = null;
			for (int i = 0; i < m_GoDifficulty.Length; i++)
			{
				go = m_GoDifficulty[i];
				if (go != null)
				{
					// Markers with index below level are shown. Level 2 with four markers lights
					// markers 0 and 1.
					go.SetActive(i < level);
				}
			}
		}
	}

	void OnClickFriend()
	{
		if (m_ChooseCtrl != null)
		{
			// Deactivating here triggers OnDisable and Hide, which releases the slot photos before
			// the choose control opens. OnChooseFriends activates the page again.
			gameObject.SetActive(false);
			int count = 3;
			// During the office-announcement guide, TryRevertGuide runs first, and the guide
			// advances only if the current step is AnnInviteFriend afterwards.
			if (StarShowData.IsGuidingOfficeAnn())
			{
				StarShowData.TryRevertGuide(StarShowGuideStep.AnnInviteFriend);				
				if(StarShowData.CurGuideStep == StarShowGuideStep.AnnInviteFriend)
				{
					StarShowData.GoToNextGuide();
				}
			}

			m_ChooseCtrl.Show(this, m_FriendList, count, m_AddOnNeedStar);
		}
	}

	public void OnChooseFriends(List<FriendInfo> choose)
	{
		gameObject.SetActive(true);

		// A null choice keeps the previous friends but still reshows the page, their photos (hiding
		// the page released them) and runs the guide check.
		if (choose != null)
		{
			m_FriendList = choose;
			RefreshExcute();
			RefreshRate();
		}
		RefreshFriends();

		// In a guide announcement, the confirm step finishes only when the list matches the guide
		// friend list. Otherwise the guide steps back to AnnInviteFriend.
		StarShowOfficeAnnounceInfo info = m_Info;
		if (info != null && info.m_IsGuide && m_StarShowGuideMgr != null)
		{
			if(StarShowData.IsGuideFriendInfoList(m_FriendList))
			{
				m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.AnnChooseConfirm);
			}
			else
			{
				m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.AnnInviteFriend);
			}
		}
	}

	void OnClickExcute()
	{
		if (m_Info != null && m_FriendList != null)
		{
			// Guide announcements send nothing to the server. They complete through
			// m_Ctrl.ExecuteAnnSuc, and only with the guide friend list.
			if (m_Info.m_IsGuide)
			{
				if (StarShowData.IsGuideFriendInfoList(m_FriendList) && m_Ctrl != null)
				{
					m_Ctrl.ExecuteAnnSuc();
				}
			}
			else
			{
				// The passport check comes before the friend-card check. Either failure shows an
				// OK tip and sends nothing.
				if (!StarShowData.HasPassport(m_Info))
				{
					TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExcuteFail_NotPassport"), null);
				}
				else if (!StarShowData.HasFriendCard(m_Info, m_FriendList))
				{
					TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExcuteFail_NotFriendCard"), null);
				}
				else
				{
					List<uint> idlist = new List<uint>();
					if (m_FriendList != null)
					{
						FriendInfo fInfo = null;
						for (int i = 0; i < m_FriendList.Count; i++)
						{
							fInfo = m_FriendList[i];
							// Null entries are skipped, so the id list can be shorter than the
							// friend list.
							if (fInfo != null)
							{
								idlist.Add(fInfo.m_nRoleID);
							}
						}
					}

					StarShowMsgSender.SendExcuteMsg(m_Info.m_Key, StarShowData.GetAllRareRate(m_FriendList, m_Info.m_nType, m_AddOnNeedStar), idlist);
				}
			}
		}	
	}

	void OnClickBack()
	{		
		// During the my-announcement guide, backing out returns the guide to the AnnChoose step
		// before the page hides.
		if (StarShowData.IsGuidingMyAnn() && m_StarShowGuideMgr != null)
		{
			m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.AnnChoose);
		}

		Hide();
	}

	public void Hide()
	{
		if (m_Friends != null)
		{
			StarShowAnnounceDetailItem item = null;
			for (int i = 0; i < m_Friends.Length; i++)
			{
				item = m_Friends[i];
				if (item != null)
				{
					item.OnHide();
				}
			}
		}

		gameObject.SetActive(false);
	}

	void OnRefreshActivity(GameMsgBase Msg)
	{
		// The tip appears for every refresh-activity response, even when the page is not showing.
		// The page hides only when the tip is confirmed.
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShowRefreshActivity"), () =>
		{
			Hide();
		});
	}
	
}
