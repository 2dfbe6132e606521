/*
 * Shows a single announcement reward in a goods item, plus a marker that appears only for rewards
 * of type Rare.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;

public class StarShowAnnounceReward : MonoBehaviour
{
	[SerializeField] private GlobUI_GoodsItem m_GoodsItem = null;
	[SerializeField] private GameObject m_GoRate = null;

	public void ShowItem(StarShowReward reward)
	{
		if (reward != null)
		{
			RefreshReward(reward.m_Item);
			RefreshBg(reward.m_Type);
		}
	}

	/// <summary>
	/// The order decides the display. A non-null m_RewardItem wins even when coin or money values
	/// are set; bound coin comes next, then money. If no branch applies, the goods item keeps
	/// whatever it last showed.
	/// </summary>
	void RefreshReward(RewardItemOrMoney itemOrMoney)
	{
		if (itemOrMoney != null)
		{
			RewardItemElem itemElem = itemOrMoney.m_RewardItem;
			if (itemElem != null)
			{
				if (m_GoodsItem != null)
				{
					m_GoodsItem.InitGlobItem(itemElem.m_nItemID, itemElem.m_nCount, itemElem.m_nMatune);
				}
			}
			else if (itemOrMoney.m_nBindMCoin > 0)
			{
				if (m_GoodsItem != null)
				{
					m_GoodsItem.InitMbindcoin(itemOrMoney.m_nBindMCoin);
				}
			}
			else if (itemOrMoney.m_nMoney > 0)
			{
				if (m_GoodsItem != null)
				{
					m_GoodsItem.InitMoney(itemOrMoney.m_nMoney);
				}
			}
		}
	}

	void RefreshBg(StarShowRewardType type)
	{
		if (m_GoRate != null)
		{
			m_GoRate.SetActive(type == StarShowRewardType.Rare);
		}
	}

}
