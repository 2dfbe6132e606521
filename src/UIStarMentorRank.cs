/*
 * Panel 4 wraps a shared rank control. The control is created from the prefab on first access and
 * then reused. InitUI sets the rule text, sprite pattern and reward infos before Show, and closing
 * the control hides this panel.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;

public class UIStarMentorRank : UIBaseBehavior
{
	public override int ID
	{
		get
		{
			return 4;
		}
	}

	[SerializeField]
	private CreatePrefab m_RankPrefab;

	private Glob_RankCtrl m_RankCtrl;
	private Glob_RankCtrl RankCtrl
	{
		get
		{
			// Created once, on demand. A null prefab yields null, and InitUI then does nothing.
			if (m_RankCtrl == null && m_RankPrefab != null)
			{
				m_RankCtrl = m_RankPrefab.CreateItemPrefab<Glob_RankCtrl>();
			}

			return m_RankCtrl;
		}
	}

	public override void InitUI(object initData)
	{
		base.InitUI(initData);

		if (RankCtrl != null)
		{
			RankCtrl.Rule = SystemTips.GetTipsContent("StarMentor_RankRole");
			RankCtrl.SpriteNamePatterns =  CommonDef.GONGYONG_RANK_PATTERN;
			RankCtrl.RankInfos = initData as IList<IRankRewardInfo>;
			RankCtrl.Show();
			RankCtrl.OnClose = OnRankClose;
		}
	}

	private void OnRankClose()
	{
		UIBaseMgr.HideUI(BelongFlag, ID);
	}
}
