/*
 * Ranking panel, panel 3. InitUI stores the rank list passed in by the controller, and RefreshUI
 * splits it. The first entries fill the fixed item slots, the rest go to the scrolling grid, and a
 * label shows the main player's own rank or a not-on-list tip. The reward button sends a request,
 * and its result opens panel 4 with the reward list.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarMentor;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Data.Tips;

public class UIStarMentorMentor : UIBaseBehavior
{
	public override int ID
	{
		get
		{
			return 3;
		}
	}

	[SerializeField]
	private UIStarMentorMentorItem[] m_Items;

	[SerializeField]
	private OverlappedGrid m_Grids;

	[SerializeField]
	private UILabel m_LblMyRank;

	[SerializeField]
	private GameObject m_GoBtnRule;

    private List<CStarMentorRank> m_Ranks;

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MentorRankRewardResult, OnMentorRankRewardResult);
	}

    public override void InitUI(object initData)
    {
        base.InitUI(initData);

		m_Ranks = initData as List<CStarMentorRank>;

		RefreshUI();
    }

	public override void RefreshUI()
	{
		base.RefreshUI();

		List<CStarMentorRank> ranks = m_Ranks;
		int total = ranks != null ? ranks.Count : 0;
		int maxTop = m_Items != null ? m_Items.Length : 0;
		int index = Mathf.Min(total, maxTop);
        uint myId = PrideLor.Client.Logic.CommonLogicData.MainPlayerID;
		// Finds the main player's entry by RoleId and skips null entries. A null list gives no
		// entry and so the not-on-list tip.
		CStarMentorRank rank = ranks != null ? ranks.Find(entry => (entry != null && entry.RoleId == myId)) : null;

		UIStarMentorMentorItem item = null;
		for (int i = 0; i < maxTop; i++)
		{
			item = m_Items[i];
			if (item == null)
				continue;

			// Slots beyond the number of ranks are hidden.
			if (i >= total)
			{
				UIUtils.SetActive(item, false);
				continue;
			}
		    item.InitItem(ranks[i]);
			UIUtils.SetActive(item, true);
		}

		// For example, 10 ranks and 3 slots gives GetRange(3, 7), which puts entries 4 to 10 into
		// the grid. With 3 or fewer ranks the grid gets null.
		ranks = total > maxTop ? ranks.GetRange(maxTop, total - maxTop) : null;
		if (m_Grids != null)
			m_Grids.RefreshGrid(ranks, this, null);

		UIUtils.LabelShow(m_LblMyRank, rank != null ? rank.m_Rank.ToString() :  SystemTips.GetTipsContent("StarMentor_NotOnList"));
		// The rule button shows only while the feature is active.
		UIUtils.SetActive(m_GoBtnRule, StarMentorData.IsActive);
	}

	private void OnClickReward()
	{
		//发送领取奖励请求
        StarMentorMsgSender.Instance.RequestRankReward();
	}

	public void OnClickClose()
    {
        UIBaseMgr.HideUI(BelongFlag, ID);
    }

    private void OnMentorRankRewardResult(GameMsgBase Msg)
    {
        var msg = Msg as GameMsg_S2C_SMRankRewardResult;
        if (msg != null)
        {
            // Panel 4 is UIStarMentorRank, which reads this list as IList<IRankRewardInfo>.
            UIBaseMgr.ShowUISole(BelongFlag, 4, msg.m_RewardList);
        }
    }
}
