/*
 * Keeps the client-side state for wedding bless cards in static fields: the decoded card styles as
 * a display list plus a lookup by style ID, the couple's current card info, the current guide step
 * and a ring ID. SerializeCardStyleData fills both style collections from a network buffer and
 * then sorts the list. The sort only runs once m_BlessCardInfo is set, because it needs the
 * selected style ID to move that card to the front. Unlock updates, the separation reset and
 * lookups all go through the dictionary, and ClearBlessCardData empties everything except the
 * fixed guide step sequence.
 */
using System;
using UnityEngine;
using PrideLor.Client.Network;
using System.Collections.Generic;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.WeddingBlessCard
{
	public class BlessCardData
	{
		/// <summary>
		/// Holds the same objects as m_CardStyleInfoDic, so an unlock flag set through one is
		/// visible through the other.
		/// </summary>
		public static List<BlessCardStyleInfo> m_SortStyleList = new List<BlessCardStyleInfo>();

		static Dictionary<int,BlessCardStyleInfo> m_CardStyleInfoDic = new Dictionary<int,BlessCardStyleInfo>();

		public static WeddingBlessCardInfo m_BlessCardInfo = null;

		static BlessCardGuideStep m_CurguideStep = BlessCardGuideStep.None;

		static List<BlessCardGuideStep> m_BlessGuideStepList = null;

		static uint m_CurRingId = 0;

		public static uint CurRingId
		{
			get { return BlessCardData.m_CurRingId; }
			set { BlessCardData.m_CurRingId = value; }
		}

		public static BlessCardGuideStep CurGuideStep
		{
			get { return BlessCardData.m_CurguideStep; }
		}

		/// <summary>
		/// Built once on first read, and never rebuilt; the order here is the order GoToNextGuide
		/// walks.
		/// </summary>
		public static List<BlessCardGuideStep> GuideStepList
		{
			get
			{
				if (m_BlessGuideStepList == null)
				{
					m_BlessGuideStepList = new List<BlessCardGuideStep>();
					m_BlessGuideStepList.Add(BlessCardGuideStep.SelectRing);
					m_BlessGuideStepList.Add(BlessCardGuideStep.OpenBlessCard);
					m_BlessGuideStepList.Add(BlessCardGuideStep.WriteBlessInfo);
					m_BlessGuideStepList.Add(BlessCardGuideStep.SendBraggingRights);
					m_BlessGuideStepList.Add(BlessCardGuideStep.ResearchInvite);
					m_BlessGuideStepList.Add(BlessCardGuideStep.InviteBridesmaid);
					m_BlessGuideStepList.Add(BlessCardGuideStep.TransferHouse);
				}
				return BlessCardData.m_BlessGuideStepList;
			}
		}

		public static bool IsWeddingInfoGuide()
		{
			// Compares underlying enum values, so the range follows the enum's numeric order
			// rather than the order of GuideStepList.
			return BlessCardData.m_CurguideStep >= BlessCardGuideStep.SelectRing && BlessCardData.m_CurguideStep <= BlessCardGuideStep.InviteBridesmaid;
		}

		public static void GoToNextGuide()
		{
			if (GuideStepList != null)
			{
				// IndexOf returns -1 for None or any step outside the list, so the next step
				// becomes index 0, SelectRing; at TransferHouse, index 6, the next index 7 is out
				// of range and the step stays where it is.
				int curIndex = GuideStepList.IndexOf(m_CurguideStep);
				int nextIndex = curIndex + 1;
				if (nextIndex < GuideStepList.Count)
				{
					m_CurguideStep = GuideStepList[nextIndex];
				}
			}
		}

		public static void TryRevertGuide(BlessCardGuideStep step)
		{
			// Sets any step directly, including None or a step outside the list.
			m_CurguideStep = step;
		}

		public static string GetGuideTips(BlessCardGuideStep step)
		{
			byte data = (byte)step;
			// The key uses the step's numeric value, so a step whose value is 3 reads the tip
			// "BlessCardGuide_Step_3".
			return SystemTips.GetTipsContent("BlessCardGuide_Step_" + data.ToString());
		}

		/// <summary>
		/// Both the list and the dictionary are cleared before decoding. A repeated style ID makes
		/// Dictionary.Add throw.
		/// </summary>
		public static void SerializeCardStyleData(NetReadBuffer DataIn)
		{
			if (m_SortStyleList != null)
			{
				m_SortStyleList.Clear();
				m_CardStyleInfoDic.Clear();
				ushort count = DataIn.GetUShort();
				for (int i = 0; i < count; i++)
				{
					BlessCardStyleInfo data = new BlessCardStyleInfo();
					data.DoDecode(DataIn);
					m_SortStyleList.Add(data);
					m_CardStyleInfoDic.Add(data.m_StyleID,data);
				}
				SortStyleList();
			}
		}

		public static void SerializeCurStyleInfo(WeddingBlessCardInfo cardInfo)
		{
			m_BlessCardInfo = cardInfo;
		}

		/// <summary>
		/// Unknown IDs are ignored, and the list is not re-sorted, so a newly unlocked card keeps
		/// its place until SortStyleList runs again.
		/// </summary>
		public static void RefreshStyleInfo(int styleID)
		{
			if (m_CardStyleInfoDic.ContainsKey(styleID))
			{
				m_CardStyleInfoDic[styleID].m_IsUnlocked = true;
				BlessCardStyleInfo info = m_CardStyleInfoDic[styleID];
				for (int i = 0; i < m_SortStyleList.Count; i++)
				{
					if (m_SortStyleList[i].m_StyleID == styleID)
					{
						m_SortStyleList[i].m_IsUnlocked = true;
						break;
					}
				}
			}
		}

		public static void ClearUnlockInfo()
		{
			if (m_SortStyleList != null && m_CardStyleInfoDic != null)
			{
				m_SortStyleList.Clear();
				bool isUnlock = false;
				// Only style ID 1 stays unlocked; the list is refilled in dictionary enumeration
				// order and left unsorted.
				foreach (int id in m_CardStyleInfoDic.Keys)
				{
					isUnlock = id == 1;
					m_CardStyleInfoDic[id].m_IsUnlocked = isUnlock;
					m_SortStyleList.Add(m_CardStyleInfoDic[id]);
				}
			}
		}

		/// <summary>
		/// Returns null for an ID that was not decoded.
		/// </summary>
		public static BlessCardStyleInfo GetStyleInfoByID(int styleID)
		{
			BlessCardStyleInfo info = null;
			if (m_CardStyleInfoDic.ContainsKey(styleID))
			{
				info = m_CardStyleInfoDic[styleID];
			}
			return info;
		}

		public static void SortStyleList()
		{
			if (m_SortStyleList != null && m_BlessCardInfo != null)
			{
				// Two keys in turn: IsUnlocked maps unlocked to 0 and locked to 1, then intimacy
				// breaks ties; both reverse flags are false.
				m_SortStyleList.Sort(new SortComparer<BlessCardStyleInfo>(reverseArr:new bool[]{false,false},getIComparableArr:new GetComparable<BlessCardStyleInfo>[]{IsUnlocked,SortByIntimacy}));
				//选中的卡片放到第一个位置;
				if (m_CardStyleInfoDic != null && m_CardStyleInfoDic.ContainsKey(m_BlessCardInfo.m_StyleId))
				{
					// Remove followed by Insert at 0 moves the selected style to the front
					// whatever its sorted position.
					BlessCardStyleInfo curShowInfo = m_CardStyleInfoDic[m_BlessCardInfo.m_StyleId];
					m_SortStyleList.Remove(curShowInfo);
					m_SortStyleList.Insert(0,curShowInfo);
				}
			}
		}

		private static IComparable IsUnlocked(BlessCardStyleInfo styleInfo)
		{
			// A null entry gets the same key as an unlocked style.
			if (styleInfo == null)
				return 0;

			if (styleInfo.m_IsUnlocked)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		private static IComparable SortByIntimacy(BlessCardStyleInfo styleInfo)
		{
			return styleInfo == null ? 0 : styleInfo.m_Intimacy;
		}

		public static void ClearBlessCardData()
		{
			m_BlessCardInfo = null;
			m_SortStyleList.Clear();
			m_CardStyleInfoDic.Clear();
			// GuideStepList is left as is, since its contents are fixed.
			m_CurguideStep = BlessCardGuideStep.None;
			m_CurRingId = 0;
		}
	}
}
