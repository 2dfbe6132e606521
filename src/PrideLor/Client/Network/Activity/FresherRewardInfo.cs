/*
 * Holds one entry of a starter gift reply, an ID, a state and a reward list, filled by doDecode
 * from a network buffer.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
	/// <summary>
	/// 新手礼包返回展示物品条目
	/// </summary>
	public class FresherRewardInfo
	{
		public byte m_nID;//id唯一标示
		public FresherRewardState m_bState;
		public List<RewardItemAndMoney> m_ListReward = new List<RewardItemAndMoney>();

		public FresherRewardInfo()
		{

		}

		/// <summary>
		/// Reads in wire order: ID byte, state byte, a ushort reward count, then that many rewards,
		/// each appended to whatever the list already holds.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
			m_nID = DataIn.GetByte ();
			m_bState = (FresherRewardState)DataIn.GetByte();
			ushort rewardSize = DataIn.GetUShort ();
			for (int i = 0; i < rewardSize; i++) {
				RewardItemAndMoney rewardItem = new RewardItemAndMoney ();
				rewardItem.doDecode (DataIn);
				m_ListReward.Add (rewardItem);
			}
		}
	}
}
