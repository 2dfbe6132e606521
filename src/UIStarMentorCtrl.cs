/*
 * Main window of the star mentor feature. OnShowWnd lays out the stage items. When the feature is
 * inactive, every item is shown locked and numbered i+1. When it is active, items beyond the
 * number of open parclose entries are hidden, and each remaining item shows its listed index and
 * open state. Start registers network handlers that reopen sub-panels through UIBaseMgr.ShowUISole
 * by panel id. OnEnable and OnDisable add and remove a messenger listener that refreshes the
 * reward tip. The button handlers request the ranking, open the reward, chat or help panels, or
 * quit and switch scenes.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarMentor;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;

public class UIStarMentorCtrl : UIWndEx
{
    [SerializeField]
    private UIStarMentorStageItem[] m_StageItems;

	[SerializeField]
	private GameObject m_GoRewardTips;

	[SerializeField]
	private UILabel m_LblTips;

	public override UIFlag UIID
	{
		get { return UIFlag.ui_starmentor; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		//显示解锁Parclose个数
		List<int> parcloseOpenList = StarMentorData.GetAllParcloseIndex();
	    // A null list counts as zero entries, so in the active state every item is hidden.
	    int parcloseTotal = parcloseOpenList != null ? parcloseOpenList.Count : 0;
	    int parcloseIndex = 0;
		UIStarMentorStageItem item = null;
		//当Parclose未激活时显示全部item
		bool isActiveState = StarMentorData.IsActive;
		// A null item array gives zero iterations.
		for (int i = 0, max = m_StageItems != null ? m_StageItems.Length : 0; i < max; i++)
		{
			item = m_StageItems[i];
			if (item == null)
				continue;
			
			//Parclose未激活
			if (!isActiveState)
			{
				// When inactive, items are numbered from 1 by position. In the active branch, the
				// number comes from the open list instead.
				item.Show(i+1, false);
				item.gameObject.SetActive(true);
				continue;
			}

			//超出当前开放的Parclose数
			if (i >= parcloseTotal)
			{
				item.gameObject.SetActive(false);
				continue;
			}
			// Item i shows the i-th entry of the list, so the list's order decides which parclose
			// each item displays.
			parcloseIndex = parcloseOpenList[i];
			item.Show(parcloseIndex, StarMentorData.IsParcloseOpen(parcloseIndex));
			item.gameObject.SetActive(true);
		}

		RefreshTips();

		UIUtils.LabelShow(m_LblTips, StarMentorData.MainTips);

		// The base show runs only after the items and tips are filled in.
		base.OnShowWnd(wndData);
	}

	private void Start()
	{
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetParcloseDetailedInfoResult, OnGetParcloseDetailedInfoResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncParcloseInfo, OnSyncParcloseInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MentorRankResult, OnMentorRankResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenStarMentorBoxResult, OnOpenBoxResult);
	}

	private void RefreshTips()
	{
		UIUtils.SetActive(m_GoRewardTips, StarMentorData.CanReward);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Paired with the removal in OnDisable, so the timed refresh only reaches this window
		// while it is enabled.
		Messenger.AddListener("STARMENTOR_ONTIMEREFRESH", RefreshTips);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Messenger.RemoveListener("STARMENTOR_ONTIMEREFRESH", RefreshTips);
	}

    private void OnMentorRankResult(GameMsgBase Msg)
    {
        var msg = Msg as GameMsg_S2C_SMMentorRankResult;
        if (msg != null)
        {
            // Opens panel 3, UIStarMentorMentor, whose InitUI reads this rank data as a
            // List<CStarMentorRank>.
            UIBaseMgr.ShowUISole(UIID, 3, msg.m_StarMentorRank);
        }
    }

	private void OnOpenBoxResult(GameMsgBase Msg)
	{
		var msg = Msg as GameMsg_S2C_SMOpenBoxResult;
        // Only a successful box opening refreshes the reward tip.
        if (msg != null && msg.m_Result == StarMentorResult.Success)
        {
            //刷新时间
            RefreshTips();
        }
	}

	/// <summary>
	/// 进入OR退出明星导师
	/// </summary>
	/// <param name="Msg"></param>
	private void OnSyncParcloseInfo(GameMsgBase Msg)
	{
        var msg = Msg as GameMsg_S2C_SMSyncParcloseInfo;
        if (msg != null)
        {
            // Clears this window's panel stack before showing panel 1, so the sync message and the
            // detailed-info message both reset the view in the same way.
            UIBaseMgr.ClearStact(UIID);
            UIBaseMgr.ShowUISole(UIID, 1, null);
        }
	}

    /// <summary>
    /// 明星导师信息刷新
    /// </summary>
    /// <param name="Msg"></param>
    private void OnGetParcloseDetailedInfoResult(GameMsgBase Msg)
    {
        var msg = Msg as GameMsg_S2C_SMParcloseDetailedInfoResult;
        if (msg != null)
        {
            UIBaseMgr.ClearStact(UIID);
            UIBaseMgr.ShowUISole(UIID, 1, null);
        }
    }
    /// <summary>
    /// 点击导师按钮响应
    /// </summary>
    /// <param name="go"></param>
    private void OnClickMentor(GameObject go)
    {
        StarMentorMsgSender.Instance.RequestRank();
    }

    /// <summary>
    /// 点击领奖按钮响应
    /// </summary>
    /// <param name="go"></param>
    private void OnClickReward(GameObject go)
    {
		if (StarMentorData.IsActive)
		{
			// Panel 5 is UIStarMentorReward. When the feature is inactive, a not-open tip box is
			// shown instead.
			UIBaseMgr.ShowUISole(UIID, 5, null);
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_NotOpen"), null);
		}
    }

    /// <summary>
    /// 点击聊天按钮响应
    /// </summary>
    /// <param name="go"></param>
    private void OnClickChat(GameObject go)
    {
        ChatWndParam param = new ChatWndParam();
        param.m_Channel = ChatChannel.Current;
        UIMgr.ShowUISync(UIFlag.ui_chat, param);
    }

    private void OnClickBack(GameObject go)
    {
        // The quit message is sent before the scene switch back to the world.
        StarMentorMsgSender.Instance.QuitStarMentor();

        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, new BackToWorldData()));
    }

	private void OnClickHelp(GameObject go)
	{
		UIBaseMgr.ShowUISole(UIID, 6, null);
	}
}
