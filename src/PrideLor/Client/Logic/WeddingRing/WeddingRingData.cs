/*
 * Builds and tracks the wedding ring lists shown to the player. SerializeRingData rebuilds a
 * common and a special list from the static ring tables in WeddingRingMgr, marks each ring as
 * owned or leveled by looking up its base and advanced item IDs in the main player's items, and
 * sorts both lists. Common rings open one at a time by intimacy: m_HasReceiveIntimacy records the
 * intimacy of the last owned ring, and SetCanReceiveInFo compares it with the couple's intimacy to
 * offer at most one next ring. Server results then patch single rings through UpdateReceiveRing
 * and UpdateUplevelRing, and ClearData drops both lists.
 */
using System;
using UnityEngine;
using PrideLor.Client.Data.Couple;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.WeddingRing
{
	public class WeddingRingData
	{
		/// <summary>
		/// Null until SerializeRingData runs with a main player present, and again after ClearData;
		/// CommonRingList returns null in that case.
		/// </summary>
		static List<WeddingCommonRing> m_CommonRingList = null;

		static List<WeddingSpecialRing> m_SpecialRingList;

		/// <summary>
		/// Intimacy of the last owned common ring; common rings at or below it count as received.
		/// </summary>
		static uint m_HasReceiveIntimacy;

		static bool m_ReturnToRingUI = false;



		public static bool ReturnToRingUI {
			get {
				return m_ReturnToRingUI;
			}
			set {
				m_ReturnToRingUI = value;
			}
		}

		public static List<WeddingCommonRing> CommonRingList {
			get {
				return m_CommonRingList;
			}
		}

		public static List<WeddingSpecialRing> SpecialRingList {
			get {
				return m_SpecialRingList;
			}
		}

		public static void SerializeRingData()
		{
			SerializeCommonData();
			SerializeSpecialData();
		}


		public static void UpdateReceiveRing(bool isSpecial, uint ringIndex)
		{
			// For a common ring the matching intimacy becomes the new received threshold and every
			// common ring's state is recomputed; an unmatched index leaves the threshold unchanged
			// but still recomputes. For a special ring only the matching entry becomes Unlocked.
			if(!isSpecial)
			{
				if(m_CommonRingList != null)
				{
					WeddingCommonRing curRing = null;
					for(int i=0; i<m_CommonRingList.Count; i++)
					{
						curRing = m_CommonRingList[i];
						if(curRing != null && curRing.m_RingInfoBase != null && curRing.m_RingInfoBase.Index == ringIndex)
						{
							m_HasReceiveIntimacy = curRing.m_RingInfoBase.Intimacy;
							break;
						}
					}
					SetCanReceiveInFo();
				}
			}else
			{
				if(m_SpecialRingList != null)
				{
					WeddingSpecialRing curRing = null;
					for(int i=0; i<m_SpecialRingList.Count; i++)
					{
						curRing = m_SpecialRingList[i];
						if(curRing != null && curRing.m_RingInfoBase != null && curRing.m_RingInfoBase.Index == ringIndex)
						{
							curRing.m_ReceiveState = SpecialRingReceiveState.Unlocked;
							break;
						}
					}
				}
			}
		}

		public static void UpdateUplevelRing(bool isSpecial, uint ringIndex)
		{
			// Only sets the leveled flag on the ring whose config Index matches; its receive state
			// is left unchanged.
			if(!isSpecial)
			{
				if(m_CommonRingList != null)
				{
					WeddingCommonRing curRing = null;
					for(int i=0; i<m_CommonRingList.Count; i++)
					{
						curRing = m_CommonRingList[i];
						if(curRing != null && curRing.m_RingInfoBase != null && curRing.m_RingInfoBase.Index == ringIndex)
						{
							curRing.m_IsLevelUP = true;
							break;
						}
					}
				}
			}else
			{
				if(m_SpecialRingList != null)
				{
					WeddingSpecialRing curRing = null;
					for(int i=0; i<m_SpecialRingList.Count; i++)
					{
						curRing = m_SpecialRingList[i];
						if(curRing != null && curRing.m_RingInfoBase != null && curRing.m_RingInfoBase.Index == ringIndex)
						{
							curRing.m_IsLevelUP = true;
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// 设置可以领取的戒指
		/// </summary>
		public static void SetCanReceiveInFo()
		{
			if(m_CommonRingList != null)
			{
				bool hasCanReceive = false;
				WeddingCommonRing curRing = null;
				// Walks the list in order, so the first ring that is within the couple's intimacy
				// and above the threshold becomes the single CanReceive entry. Example: rings at
				// intimacy 100, 200 and 300, couple intimacy 250, threshold 100 give HasReceive,
				// CanReceive and CanNotReceive.
				for(int i=0; i<m_CommonRingList.Count; i++)
				{
					curRing = m_CommonRingList[i];
					if(curRing != null && curRing.m_RingInfoBase != null)
					{
						// The couple intimacy check comes first, so any ring above the couple's
						// current intimacy shows CanNotReceive; CoupleData.m_MyCoupleInfo must be
						// set before this runs.
						if(curRing.m_RingInfoBase.Intimacy > CoupleData.m_MyCoupleInfo.m_Intimacy)
						{
							curRing.m_ReceiveState = CommonRingReceiveState.CanNotReceive;
						}else if(curRing.m_RingInfoBase.Intimacy <= m_HasReceiveIntimacy)
						{
							curRing.m_ReceiveState = CommonRingReceiveState.HasReceive;
						}else
						{
							if(!hasCanReceive)
							{
								curRing.m_ReceiveState = CommonRingReceiveState.CanReceive;
								hasCanReceive = true;
							}else
							{
								curRing.m_ReceiveState = CommonRingReceiveState.CanNotReceive;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives the ring's position in the common list, matching either its base or advanced ring
		/// ID, otherwise its position in the special list. Ring ID 0, a null common list or no
		/// match all give 0, which is the same as the first entry.
		/// </summary>
		public static int GetRingIndex(uint ringId)
		{
			uint ringID_ = ringId;
			int index = 0;
			if(ringID_ == 0)return index;
			// With no common list the special list is not searched either.
			if(m_CommonRingList == null)return index;
			int commonIndex = 0;
			if (m_CommonRingList != null) {
				commonIndex = m_CommonRingList.FindIndex(ring => {
					if(ring != null)
					{
						var ringbase = ring.m_RingInfoBase;
						return ringbase != null && (ringbase.RingID == ringID_ || ringbase.AdvancedRingID == ringID_);
					}
					return false;
				});	
				if (commonIndex >= 0) {
					index = commonIndex;
					return index;
				}
			}
			
			if(m_SpecialRingList != null)
			{
				int specialIndex = m_SpecialRingList.FindIndex(ring => {
					return ring != null && ring.m_RingInfoBase != null 
						&& (ring.m_RingInfoBase.AdvancedRingID == ringID_ || ring.m_RingInfoBase.RingID == ringID_);
				});
				if (specialIndex >= 0) {
					index = specialIndex;
				}
			}
			return index;
		}

		private static void SerializeSpecialData()
		{
			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null && player.RoleItem != null)
			{
				// The existing list object is cleared and reused, so a reference taken earlier
				// from SpecialRingList sees the rebuilt contents.
				if (m_SpecialRingList == null) {
					m_SpecialRingList = new List<WeddingSpecialRing> ();
				}
				m_SpecialRingList.Clear ();
				Dictionary<uint, WeddingSpecialRingBase> specialRingDic = PrideLor.Client.Data.StaticData.WeddingRingMgr.SpecialRingInfoDic;
				// Dictionary values are copied to a list; their order does not matter, since
				// SortSpecialRingList orders by Index afterwards.
				List<WeddingSpecialRingBase> specialRingList = new List<WeddingSpecialRingBase> (specialRingDic.Values);
				WeddingSpecialRing tempRing = null;
				WeddingSpecialRingBase ringBase = null;
				for (int i = 0; i < specialRingList.Count; i++) {
					tempRing = new WeddingSpecialRing ();
					ringBase = specialRingList [i];
					tempRing.m_RingInfoBase = ringBase;
					// Entries with a null config are still added and keep their default state.
					if (ringBase != null) {
						// Owning the base ring item means unlocked and not leveled; only if it is
						// absent is the advanced item checked, which means unlocked and leveled;
						// owning neither means Locked.
						var firstSpecialRing = player.RoleItem.GetItemByType (ringBase.RingID);
						if (firstSpecialRing != null) {
							tempRing.m_ReceiveState = SpecialRingReceiveState.Unlocked;
							tempRing.m_IsLevelUP = false;
						} else {
							var secondSpecialRing = player.RoleItem.GetItemByType (ringBase.AdvancedRingID);
							if (secondSpecialRing != null) {
								tempRing.m_IsLevelUP = true;
								tempRing.m_ReceiveState = SpecialRingReceiveState.Unlocked;
							} else {
								tempRing.m_IsLevelUP = false;
								tempRing.m_ReceiveState = SpecialRingReceiveState.Locked;
							}
						}
					}
					m_SpecialRingList.Add (tempRing);
				}
			}
			// Runs even when no player is available, sorting whatever is left in the list from
			// before.
			SortSpecialRingList();
		}

		private static void SerializeCommonData()
		{
			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null && player.RoleItem != null)
			{
				if (m_CommonRingList == null) {
					m_CommonRingList = new List<WeddingCommonRing> ();
				}
				m_CommonRingList.Clear ();
				Dictionary<uint, WeddingCommonRingBase> commonRingDic = PrideLor.Client.Data.StaticData.WeddingRingMgr.CommonRingInfoDic;
				List<WeddingCommonRingBase> commonRingList = new List<WeddingCommonRingBase> (commonRingDic.Values);
				WeddingCommonRing tempRing = null;
				WeddingCommonRingBase ringBase = null;
				for (int i = 0; i < commonRingList.Count; i++) {
					tempRing = new WeddingCommonRing ();
					ringBase = commonRingList [i];
					tempRing.m_RingInfoBase = ringBase;
					m_CommonRingList.Add (tempRing);
				}
				// Order matters: the threshold comes from the last owned ring in sorted order, and
				// SetCanReceiveInFo offers the first reachable ring in that order.
				SortCommonRingList();
				SetReveiceAndLevelState();
				SetCanReceiveInFo();
			}
		}

		private static void SetReveiceAndLevelState()
		{
			if(m_CommonRingList != null)
			{
				PlayerBase player = CommonLogicData.MainPlayer;
				if(player != null && player.RoleItem != null)
				{
					WeddingCommonRing ringInfo = null;
					for(int i=0; i<m_CommonRingList.Count; i++)
					{
						ringInfo = m_CommonRingList[i];
						if(ringInfo != null && ringInfo.m_RingInfoBase != null)
						{
							// Owning either the base or the advanced item counts as received; the
							// advanced item also sets the leveled flag.
							var firstRing = player.RoleItem.GetItemByType(ringInfo.m_RingInfoBase.RingID);
							if(firstRing != null)
							{
								ringInfo.m_ReceiveState = CommonRingReceiveState.HasReceive;
								ringInfo.m_IsLevelUP = false;
								// Later owned rings overwrite this, so the threshold ends at the
								// last owned ring in list order.
								m_HasReceiveIntimacy = ringInfo.m_RingInfoBase.Intimacy;
							}else
							{
								var secondRing = player.RoleItem.GetItemByType(ringInfo.m_RingInfoBase.AdvancedRingID);
								if(secondRing != null)
								{
									ringInfo.m_ReceiveState = CommonRingReceiveState.HasReceive;
									ringInfo.m_IsLevelUP = true;
									m_HasReceiveIntimacy = ringInfo.m_RingInfoBase.Intimacy;
								}else
								{
									ringInfo.m_ReceiveState = CommonRingReceiveState.CanNotReceive;
									ringInfo.m_IsLevelUP = false;
								}
							}
						}
					}
				}
			}
		}

		private static void SortCommonRingList()
		{
			if(m_CommonRingList != null)
			{
				// Sorted by intimacy, with the config Index breaking ties.
				m_CommonRingList.Sort(new SortComparer<WeddingCommonRing>(reverseArr: new bool[]{false,false},getIComparableArr: new GetComparable<WeddingCommonRing>[]{SortByIntimacy,GetIndex}));
			}
		}

		private static void SortSpecialRingList()
		{
			if(m_SpecialRingList != null)
			{
				// Special rings have no intimacy key and sort by config Index alone.
				m_SpecialRingList.Sort(new SortComparer<WeddingSpecialRing>(reverseArr: new bool[]{false},getIComparableArr: new GetComparable<WeddingSpecialRing>[]{GetSpecialIndex}));
			}
		}

		private static IComparable SortByIntimacy(WeddingCommonRing ringInfo)
		{
			if(ringInfo != null && ringInfo.m_RingInfoBase != null)
			{
				return ringInfo.m_RingInfoBase.Intimacy;
			}
			// A ring with missing config gets 0 as its key.
			return 0;
		}

		private static IComparable GetIndex(WeddingCommonRing ringInfo)
		{
			if(ringInfo != null && ringInfo.m_RingInfoBase != null)
			{
				return ringInfo.m_RingInfoBase.Index;
			}
			return 0;
		}

		private static IComparable GetSpecialIndex(WeddingSpecialRing ringInfo)
		{
			if(ringInfo != null && ringInfo.m_RingInfoBase != null)
			{
				return ringInfo.m_RingInfoBase.Index;
			}
			return 0;
		}

		public static void ClearData()
		{
			// The lists become null rather than empty, so both list getters return null until
			// SerializeRingData runs again.
			m_CommonRingList = null;
			m_SpecialRingList = null;
			m_HasReceiveIntimacy = 0;
			m_ReturnToRingUI = false;
		}
	}
}
