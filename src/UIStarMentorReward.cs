/*
 * Jewel-box reward panel, panel 5. RefreshWnd lights jewel toggles up to JewelCount, picks the box
 * material from HasRewardChance and runs the countdown once. While the panel is enabled, a
 * per-second update reruns OnCountDown to choose one of three titles. A successful box-open
 * message refreshes the panel, and the reward click sends OpenBox only when CanReward is true.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarMentor;
using PrideLor.Client.Data.Tips;

public class UIStarMentorReward : UIBaseBehavior
{
	public override int ID
	{
		get
		{
			return 5;
		}
	}
	[SerializeField]
	private UITexture m_Texture;

	[SerializeField]
	private Material m_Open;

	[SerializeField]
	private Material m_Close;

	[SerializeField]
	private UIToggleEx[] m_Jewels;

	[SerializeField]
	private GameObject m_Effect;

	[SerializeField]
	private UILabel m_LblTitle;

	private GameTime m_GameTime = new GameTime();

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenStarMentorBoxResult, OnOpenBoxResult);
	}

	public override void InitUI(object initData)
	{
		base.InitUI(initData);

		RefreshWnd();
	}

	private void RefreshWnd()
	{
		uint count = StarMentorData.JewelCount;

		UIToggleEx toggle = null;
		for (int i = 0, max = m_Jewels != null ? m_Jewels.Length : 0; i < max; i++)
		{
			toggle = m_Jewels[i];
			if (toggle == null)
				continue;

		    // Toggle i is on when i is below the count. For example, a count of 2 with 5 toggles
		    // lights the first two.
		    toggle.Init(i < count, null);
		}

		if (m_Texture != null)
		{
		    m_Texture.material = StarMentorData.HasRewardChance ? m_Close : m_Open;
		}

		// Runs immediately so the title does not wait for the first per-second tick.
		OnCountDown(GameUnixTime.Now);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Paired with the removal in OnDisable, so the countdown only ticks while the panel is
		// enabled.
		UpdateMgr.Instance.RegisterUpdatePerSecond(OnCountDown);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UpdateMgr.Instance.UnRegisterUpdatePerSecond(OnCountDown);
	}

	private void OnOpenBoxResult(GameMsgBase Msg)
	{
		var msg = Msg as GameMsg_S2C_SMOpenBoxResult;
        if (msg != null && msg.m_Result == StarMentorResult.Success)
        {
            //刷新
            RefreshWnd();
        }
	}

	private void OnCountDown(uint now)
	{
		// Three cases. With no chance left, a countdown to NextRefreshTime is shown. With a chance
		// and enough jewels, the effect and the ready title are shown. With a chance but too few
		// jewels, the shortage tip is shown.
		string str = null;
		//没有翻牌机会
		if (!StarMentorData.HasRewardChance)
		{
			//刷新倒计时
			m_GameTime.UpdateTime(StarMentorData.NextRefreshTime - now);

			//隐藏选中特效
			UIUtils.SetActive(m_Effect, false);

			//设置倒计时
			str = SystemTips.GetTipsContent("StarMentor_Reward_3", new object[]{m_GameTime.ToString()});
		}
		//钻石足够，有翻牌机会
		else if (StarMentorData.JewelEnough)
		{
			//显示选中特效
			UIUtils.SetActive(m_Effect, true);

			//设置可以抽奖
			str = SystemTips.GetTipsContent("StarMentor_Reward_2");
		}
		else
		{
			//隐藏选中特效
			UIUtils.SetActive(m_Effect, false);

			//设置提示不足
			str = SystemTips.GetTipsContent("StarMentor_Reward_1");
		}

		// The material is applied again on every tick, so it follows changes to HasRewardChance
		// between refreshes.
		if (m_Texture != null)
		{
			m_Texture.material = StarMentorData.HasRewardChance ? m_Close : m_Open;
		}

		UIUtils.LabelShow(m_LblTitle, str);
	}

	private void OnClickReward()
	{
		// Clicks are ignored unless CanReward is true.
		if (StarMentorData.CanReward)
		{
            StarMentorMsgSender.Instance.OpenBox();
		}
	}

	public void OnClickClose()
    {
        UIBaseMgr.HideUI(BelongFlag, ID);
    }
}
