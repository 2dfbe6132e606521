/*
 * Lays out an old-user invite-share activity panel. InitData fills the title, time, content and
 * invite-count labels from the server info. It then stacks those labels and one reward row per
 * non-null reward vertically, moving a single y cursor (m_CurOffset) downward from the title's
 * position. Reset hides every cached reward row first. Rows are reused by index from
 * m_listRewardItem, so repeated InitData calls only instantiate rows beyond those already created.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class ActivityUI_OldUserShareControl : MonoBehaviour {
	[SerializeField] private UILabel m_ActivityTitle;
	[SerializeField] private UILabel m_ActivityTime;
	[SerializeField] private UILabel m_ActivityContent;
	[SerializeField] private UILabel m_ActivityInviteCount;
	
	#region ItemReward.
	[SerializeField] private GameObject m_PrefabOldUserRewardItem;
	[SerializeField] private Transform m_PrefabParent;
	#endregion
	
	/// <summary>
	/// Vertical gap in local units: two gaps are left under the title, one follows each label, and
	/// one is given back before the rewards.
	/// </summary>
	[SerializeField] private float m_FontScale = 18f;
	[SerializeField] private Vector3 m_ShiftOffset = Vector3.zero;
	private float m_CurOffset = 0f;
	/// <summary>
	/// Reward rows created so far; they are kept across calls, reused by index and not destroyed
	/// here.
	/// </summary>
	private List<ActivitUI_OldUserShareRewardItem> m_listRewardItem;
	public void InitData(PrideLor.Client.Network.Activity.OldUserInviteShareInfo dataInfo)
	{
		Reset();
		if(null != dataInfo)
		{
			m_CurOffset = m_ActivityTitle.cachedTransform.localPosition.y;
			m_ActivityTitle.text = dataInfo.m_strActivityTitle;
			m_ActivityContent.text = dataInfo.m_strActivityContent;
			UIUtils.LabelShow(m_ActivityInviteCount, "Activity_OldUserInvite_CountTip", dataInfo.m_nHasInviteCount);

			// An end time of -1 shows a fixed text instead of a date range.
			if(dataInfo.m_nEndTime == -1)
			{//初始状态设置为永久
				m_ActivityTime.text = SystemTips.GetTipsContent("Activity_OldUserReturn_TimeDes");
			}
			else
			{
				string[] param = new string[3];
				// Seconds since 1970 are formatted as yyyy-MM-dd and passed as the second and
				// third tip parameters.
				param[1] = CommonFunc.GetDateTimeByUnsignedInt32From1970((uint)dataInfo.m_nBeginTime).ToString("yyyy-MM-dd");
				param[2] = CommonFunc.GetDateTimeByUnsignedInt32From1970((uint)dataInfo.m_nEndTime).ToString("yyyy-MM-dd");
				m_ActivityTime.text = SystemTips.GetTipsContent("Activity_OldUserReturn_TimeCD", param);
			}

			// Example: a title at y=100 with m_FontScale 18 puts the time label at 64; a 20-tall
			// label then moves the cursor to 64-20-18=26 for the content label.
			m_CurOffset -= (m_FontScale * 2f);
			CalculationCurOffset(m_ActivityTime);
			CalculationCurOffset(m_ActivityContent);
			CalculationCurOffset(m_ActivityInviteCount);

			// Takes back the gap added after the last label, so the rewards start one gap higher.
			m_CurOffset += m_FontScale;

			GameObject itemNew = null;
			ActivitUI_OldUserShareRewardItem rewardItem = null;
			int cacheCnt = m_listRewardItem.Count;
			for(int i = 0; i < dataInfo.m_listInviteShareReward.Count; ++i)
			{
				if(null != dataInfo.m_listInviteShareReward[i])
				{
					if(i < cacheCnt)
					{
						rewardItem = m_listRewardItem[i];
					}
					else
					{
						itemNew = Object.Instantiate(m_PrefabOldUserRewardItem) as GameObject;
						rewardItem = itemNew.GetComponent<ActivitUI_OldUserShareRewardItem>();
						if(null == rewardItem)
						{
							rewardItem = itemNew.AddComponent<ActivitUI_OldUserShareRewardItem>();
						}
						GlobalFunc.SetFont(itemNew);
						m_listRewardItem.Add(rewardItem);
					}

					if(0 == i)
					{//第一行需要偏移一行，前面已经偏移过了
						m_CurOffset -= rewardItem.FirstLineOffset;
					}

					if(null != rewardItem)
					{
						rewardItem.transform.parent = m_PrefabParent;
						rewardItem.transform.localScale = Vector3.one;
						rewardItem.transform.localPosition = new Vector3(0, m_CurOffset, 0.0f) + m_ShiftOffset;
						rewardItem.Init(i, dataInfo.m_listInviteShareReward[i]);
						// Each row moves the cursor down by its own ItemHeight, so the rows stack
						// without extra gaps.
						m_CurOffset -= rewardItem.ItemHeight;
					}
				}
			}
		}
	}

	private void Reset()
	{
		if(null == m_listRewardItem)
		{
			m_listRewardItem = new List<ActivitUI_OldUserShareRewardItem>();
		}
		for(int i = 0; i < m_listRewardItem.Count; ++i)
		{
			m_listRewardItem[i].Hide();
		}
	}
	/// <summary>
	/// Pins the label's y to the cursor, then moves the cursor down by the label's scaled height
	/// plus one gap; a null label leaves the cursor unchanged.
	/// </summary>
	private void CalculationCurOffset(UILabel label)
	{
		if(null != label)
		{
			Vector3 newPos = Vector3.zero;
			newPos = label.cachedTransform.localPosition;
			newPos.y = m_CurOffset;
			label.cachedTransform.localPosition = newPos;
			m_CurOffset -= Vector3.Scale(label.relativeSize, label.cachedTransform.localScale).y;
			m_CurOffset -= m_FontScale;
		}
	}
}
