/*
 * Drives one list entry for the player's own announcement. Show copies the remaining duration and
 * turns it into an absolute finish time. It then refreshes the title, countdown, friend icons,
 * rare marker and type. While the entry is enabled, a per-second tick recomputes the remaining
 * time from that finish time. Guide entries register their quick and award transforms with the
 * controller and finish guide steps locally. Real entries send reward, quick-finish (after
 * payment) and cancel-lock messages. Locked entries show the quick-finish price instead of a
 * countdown and do not tick.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.SystemSetting;

public class StarShowMyAnnounceItem : StarShowAnnItemBase
{
	[SerializeField] private UILabel m_LblCountDown = null;
	[SerializeField] private GameObject m_GoDoing = null;
	[SerializeField] private GameObject m_GoFinish = null;
	[SerializeField] private GameObject m_GoRareReward = null;
	[SerializeField] private GameObject[] m_GoFriendArr = null;
	[SerializeField] private UIPivotGrid m_PivotGrid = null;
	[SerializeField] private DragablePanelItemShow m_ItemShowQuick = null;
	[SerializeField] private DragablePanelItemShow m_ItemShowAward = null;

	GameTime m_GTDuration = new GameTime(0);
	uint m_Duration;
	uint m_FinishTime;

	StarShowMyAnnounceInfo m_Info;
	bool m_IsGuide = false;
	StarShowAnnounceCtrl m_Ctrl;

	#region MonoBehaviour
	void OnEnable()
	{
		// The tick is registered only while enabled, so the countdown pauses when the entry is
		// inactive. Because the time is recomputed from m_FinishTime, it catches up on the first
		// tick after re-enabling.
		InstanceBase<UpdateMgr>.Instance.RegisterUpdatePerSecond(OnUpdatePerSecond);
	}

	void OnDisable()
	{
		InstanceBase<UpdateMgr>.Instance.UnRegisterUpdatePerSecond(OnUpdatePerSecond);
	}
	#endregion

	public void Show(StarShowMyAnnounceInfo info, StarShowAnnounceCtrl ctrl)
	{
		m_Ctrl = ctrl;

		if (info != null)
		{
			if(info.m_IsGuide && ctrl != null)
			{
				if(m_ItemShowQuick != null)
				{
					ctrl.SetGuideTrans(StarShowGuideStep.AnnQuick, m_ItemShowQuick.TransShowGameObject);
					m_ItemShowQuick.InitItem(ctrl.PanelTL, ctrl.PanelBR);
				}

				if (m_ItemShowAward != null)
				{
					ctrl.SetGuideTrans(StarShowGuideStep.AnnAward, m_ItemShowAward.TransShowGameObject);
					m_ItemShowAward.InitItem(ctrl.PanelTL, ctrl.PanelBR);
				}

				ctrl.ShowGuide(StarShowGuideStep.AnnQuick);
			}

			m_Info = info;
			m_Duration = info.m_nDuration;
			// Now 1000 with duration 90 gives a finish time of 1090. A tick at time 1030 then sets
			// the duration to 60.
			m_FinishTime = GameUnixTime.Now + m_Duration;
			m_IsGuide = info.m_IsGuide;
			IsLockAnn = info.m_IsLocked;

			RefreshTitle(info);
			RefreshDuration();
			RefreshFriend(info.m_nFriendCount);
			RefreshRareReward(info.m_HasRare);
			SetAnnType(info.m_nType);
		}
	}

	void RefreshTitle(StarShowAnnounceBase info)
	{
		string name = null;
		StarShowAnnType type = StarShowAnnType.Normal;
		if (info != null)
		{
			if (info.m_IsGuide)
			{
				name = StarShowData.GetGuideAnnTitle();
			}
			else if (StaticData.StarShowDataMgr != null)
			{
				name = StaticData.StarShowDataMgr.GetAnnouceTitleById(info.m_nAnnounceId);
			}

			type = info.m_nType;		
		}

		SetTitle(name, type);
	}

	/// <summary>
	/// The first friendcount icons are shown and the rest hidden. The grid is then repositioned to
	/// lay out only the visible icons.
	/// </summary>
	void RefreshFriend(byte friendcount)
	{
		if (m_GoFriendArr != null)
		{
			GameObject go = null;
			for (int i = 0; i < m_GoFriendArr.Length; i++)
			{
				go = m_GoFriendArr[i];
				if (go != null)
				{
					go.SetActive(i < friendcount);
				}
			}

			if (m_PivotGrid != null)
			{
				m_PivotGrid.Reposition();
			}
		}

	}

	void RefreshRareReward(bool hasRareReward)
	{
		if (m_GoRareReward != null)
		{
			m_GoRareReward.SetActive(hasRareReward);
		}
	}

	/// <summary>
	/// A zero duration shows the finished object instead of the in-progress one. The label shows
	/// guide text for guide entries and the quick-finish price for locked entries. Otherwise it
	/// shows days and hours, hours and minutes, or minutes and seconds, whichever is the largest
	/// non-zero unit.
	/// </summary>
	void RefreshDuration()
	{
		if (m_GoDoing != null)
		{
			m_GoDoing.SetActive(m_Duration != 0);
		}

		if (m_GoFinish != null)
		{
			m_GoFinish.SetActive(m_Duration == 0);
		}

		if (m_LblCountDown != null)
		{
			string time = null;
			if (m_IsGuide)
			{
				time = StarShowData.GetGuideAnnDuration();
			}
			else if(IsLockAnn)
			{
				time = StarShowData.GetQuickFinishPrice(m_Duration).ToString();
			}
			else if (m_GTDuration != null)
			{
				m_GTDuration.UpdateTime(m_Duration);

				if (m_GTDuration.Day > 0)
				{
					time = SystemTips.GetTipsContent("StarShow_CountDown_Day", null, m_GTDuration.Day.ToString(), m_GTDuration.Hour.ToString());
				}
				else if (m_GTDuration.Hour > 0)
				{
					time = SystemTips.GetTipsContent("StarShow_CountDown_Hour", null, m_GTDuration.Hour.ToString(), m_GTDuration.Minute.ToString());
				}
				else
				{
					time = SystemTips.GetTipsContent("StarShow_CountDown_Minute", null, m_GTDuration.Minute.ToString(), m_GTDuration.Second.ToString());
				}
			}

			m_LblCountDown.text = time;
		}
	}

	void OnClickAward()
	{
		if (m_Info != null)
		{
			if (m_Info.m_IsGuide)
			{
				if (m_Ctrl != null)
				{
					m_Ctrl.FinishGuide(StarShowGuideStep.AnnAward);
					m_Ctrl.OnTabMy();
				}
			}
			else
			{
				StarShowMsgSender.SendGetAnnRewardMsg(m_Info.m_Id);
			}
		}
	}

	void OnClickQuick()
	{		
		// The price comes from the current remaining duration. It is passed as the yes/no box
		// data, which is how OnConfirmQuick receives it.
		uint remian = (uint)StarShowData.GetQuickFinishPrice(m_Duration);
		string str = null;
		if (m_IsGuide)
		{
			str = StarShowData.GetGuideAnnDuration();
		}
		else if (m_GTDuration != null)
		{
			// m_GTDuration holds the split made by the last RefreshDuration call that took the
			// unlocked path.
			if (m_GTDuration.Day > 0)
			{
				str = m_GTDuration.Day + SystemTips.GetTipsContent("ItemBag_Day") + m_GTDuration.Hour + SystemTips.GetTipsContent("ItemBag_Hour");
			}
			else if (m_GTDuration.Hour > 0)
			{
				str = m_GTDuration.Hour + SystemTips.GetTipsContent("ItemBag_Hour") + m_GTDuration.Minute + SystemTips.GetTipsContent("ItemBag_Minute");
			}
			else
			{
				str = m_GTDuration.Minute + SystemTips.GetTipsContent("ItemBag_Minute") + m_GTDuration.Second + SystemTips.GetTipsContent("ItemBag_Second");
			}
		}


		string tips = SystemTips.GetTipsContent("StarShow_ConfirmQuick", null, str,  remian.ToString(), SystemTips.GetTipsContent("All_MCoin"));
			
		if (m_IsGuide)
		{
			// Guide entries get an OK box that completes the quick step locally. Real entries get
			// a yes/no box that leads to payment.
			TipsBoxMgr.ShowOKTipsBox(tips, OnConfirmGuideQuick);
		}
		else
		{
			TipsBoxMgr.ShowYesNoTipsBox(tips, OnConfirmQuick, remian);
		}
		
	}

	void OnClickCancle()
	{
		if (m_Info != null)
		{
			// Cancelling applies only to locked entries. An unlocked or null entry only logs an
			// error.
			if (m_Info.m_IsLocked)
			{
				TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("StarShow_CancleLocked_Confirm"), OnConfirmCancle);
			}
			else
			{
				Debug.LogError("StarShowMyAnnounceItem.OnClickCancle m_Info can not be UnLocked");
			}
		}
		else
		{
			Debug.LogError("StarShowMyAnnounceItem.OnClickCancle m_Info can not be null");
		}
	}

	void OnConfirmCancle()
	{
		StarShowMsgSender.SendCancelLockedAnnMsg(m_Info.m_Id);
	}

	void OnConfirmGuideQuick()
	{
		// The guide quick step zeroes both the info's duration and the local copy, so the entry
		// switches to its finished view and the tick stops. This happens only when a controller is
		// set.
		if(m_Ctrl != null)
		{
			m_Ctrl.FinishGuide(StarShowGuideStep.AnnQuick);

			if (m_Info != null)
			{
				m_Info.m_nDuration = 0;
				m_Duration = 0;
				RefreshDuration();
			}
		}
	}

	void OnConfirmQuick(object data)
	{
		// The price goes to PayUtility.OnPayOff with QueryWhetherNeedCharge and OnPayOff as
		// callbacks. The quick-finish message is sent only from OnPayOff.
		PayUtility.OnPayOff(new PayInfo((uint)data, 0, 0), QueryWhetherNeedCharge, OnPayOff);		
	}

	void OnPayOff(object obj)
	{
		if (m_Info != null)
		{
			StarShowMsgSender.SendQuickFinishMsg(m_Info.m_Id);
		}
	}

	void QueryWhetherNeedCharge()
	{
		string content = SystemTips.GetTipsContent("Goods_AskForCharge");
		string title = SystemTips.GetTipsContent("All_Recharge");

		TipsBoxMgr.ShowYesNoTipsBox(content, title, AskForCharge, null);
	}

	void AskForCharge()
	{
		// Recharge is requested only when both the function switch and the system setting allow
		// it. Otherwise a not-open tip is shown.
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
		{
			MainLogic.RequestRecharge();
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
		}
	}

	void OnUpdatePerSecond(uint time)
	{
		if (enabled && !m_IsGuide && m_Duration > 0 && !IsLockAnn)
		{
			// The remaining time is clamped at zero instead of subtracting past the finish. With
			// finish 1090 and time 1100, the result is 0, and the tick's guard stops further
			// updates.
			m_Duration = m_FinishTime > time ? m_FinishTime - time : 0;
			RefreshDuration();
		}
	}


}
