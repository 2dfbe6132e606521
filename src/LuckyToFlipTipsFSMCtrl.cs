/*
 * Fills a reward tip panel for a rare, super or aggregate flip reward. The state value picks the
 * title. In the rare state, the panel reads RareId from the card FSM and shows the first positive
 * score listed for that card in LuckyToFlipData. The panel FSM's countdown is set from the extra
 * config. The reward shown is taken from LuckyToFlipData and cleared there, so a reward stored by
 * LuckyToFlipCardFSMCtrl.SetRewardType is shown once.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Network.LuckyToFlip;
using UnityEngine;

public class LuckyToFlipTipsFSMCtrl : MonoBehaviour
{
	[SerializeField]
	private string[] m_Titles;

	[SerializeField]
	private UILabel m_Title;

	[SerializeField]
	private GlobUI_GoodsItem m_Item;

	[SerializeField]
	private string m_TipsFormat;

	[SerializeField]
	private UILabel m_Tips;

	[SerializeField]
	private PlayMakerFSM m_PlayMakerFsm;

	[SerializeField]
	private PlayMakerFSM m_CardFsm;

	/// <summary>
	/// state is a FlipRewardType value as an int and also indexes m_Titles.
	/// </summary>
	private void OnShowTips(int state)
	{
		UIUtils.LabelShow(m_Title, GetTitleByState(state));
		int rareId = 0;
		if (state == (int)FlipRewardType.Rare)
		{
			rareId = m_CardFsm.FsmVariables.FindFsmInt("RareId").Value;
			// A RareId of -1 means no rare reward, and m_Tips is left as it was.
			if (rareId >= 0)
			{
				int score = 0;
				System.Collections.Generic.List<FlipCardRewardInfo> rewardList = null;
				if (LuckyToFlipData.FlipCardRewardInfoDic.TryGetValue((byte)rareId, out rewardList))
				{
					for (int i = 0; i < rewardList.Count; i++)
					{
						// The first positive score wins, e.g. scores 0, 50, 80 give 50; with none,
						// the tip is hidden but still formatted with 0.
						if (rewardList[i].m_Score > 0)
						{
							score = rewardList[i].m_Score;
							break;
						}
					}
				}
				UIUtils.SetActive(m_Tips, score > 0);
				UIUtils.LabelShow(m_Tips, string.Format(m_TipsFormat, score));
			}
		}
		else
		{
			UIUtils.SetActive(m_Tips, false);
		}
		if (m_PlayMakerFsm != null)
		{
			// The countdown is truncated to int for the FSM variable.
			m_PlayMakerFsm.FsmVariables.FindFsmInt("CDTime").Value = (int)LuckyToFlipData.ExtraConfig.m_CountDown;
		}
		HandleFlipCardRewardInfo(GetRewardInfoByState((FlipRewardType)state));
	}

	private FlipCardRewardInfo GetRewardInfoByState(FlipRewardType state)
	{
		// Each branch returns the stored info and clears it; a second call for the same state
		// returns null.
		FlipCardRewardInfo result = null;
		switch (state)
		{
		case FlipRewardType.Rare:
			result = LuckyToFlipData.RareCardRewardInfo;
			LuckyToFlipData.RareCardRewardInfo = null;
			break;
		case FlipRewardType.Super:
			result = LuckyToFlipData.SuperCardRewardInfo;
			LuckyToFlipData.SuperCardRewardInfo = null;
			break;
		case FlipRewardType.Aggregate:
			result = LuckyToFlipData.AggregateCardRewardInfo;
			LuckyToFlipData.AggregateCardRewardInfo = null;
			break;
		}
		return result;
	}

	private void HandleFlipCardRewardInfo(FlipCardRewardInfo info)
	{
		if (info != null)
		{
			if (info.m_MoneyType == Money_Type.Item)
			{
				m_Item.InitGlobItem(info.m_Reward);
				return;
			}
			// Money types other than Item, MB, GoldCoin and MBbind leave m_Item unchanged.
			switch (info.m_MoneyType)
			{
			case Money_Type.MB:
				m_Item.InitGlobItem(ItemNumerical_Type.MCoin, (int)info.m_Money);
				break;
			case Money_Type.GoldCoin:
				m_Item.InitGlobItem(ItemNumerical_Type.Money, (int)info.m_Money);
				break;
			case Money_Type.MBbind:
				m_Item.InitGlobItem(ItemNumerical_Type.MBCoin, (int)info.m_Money);
				break;
			}
		}
	}

	private string GetTitleByState(int state)
	{
		// A state past the title array gives a null title.
		return (m_Titles != null && state < m_Titles.Length) ? m_Titles[state] : null;
	}

	public void InitData()
	{
	}
}
