/*
 * Shows the star show rank list with tabs for shortlisted and fans rewards. The current tab lives
 * in the static s_CurRewardType, which Start resets to Shortlisted. The tab switch methods act
 * only when the tab actually changes; they then toggle m_Tab and call Show. Show makes the panel
 * visible, fills the grid from StarShowData.RankIndexList, and picks the help text and visible
 * section from the current tab.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarShow;

/// <summary>
/// Star member rank ctrl.
/// </summary>
public class StarShowRankCtrl : MonoBehaviour 
{	
	#region inspector field
	[SerializeField]
	private OverlappedGrid m_GridRankList;
	[SerializeField]
	private UILabel m_LblRule;
	[SerializeField]
	private GameObject m_ObjShortlisted;
	[SerializeField]
	private GameObject m_ObjFans;
	[SerializeField]
	private StarShowRewardTab m_Tab;
	#endregion

    /// <summary>
    /// Static, so the choice is shared by every instance and can be read from other classes.
    /// </summary>
    public static RewardTabType s_CurRewardType = RewardTabType.Shortlisted;
    private Callback m_OnClickHelp;

	private void Start () 
	{
        s_CurRewardType = RewardTabType.Shortlisted;
	}

	private void SetShortlistedType()
	{
		if (s_CurRewardType != RewardTabType.Shortlisted)
		{
			s_CurRewardType = RewardTabType.Shortlisted;
			if (m_Tab != null)
			{
				m_Tab.Toggele(s_CurRewardType);
			}
			Show();
		}
	}

	private void SetFansType()
	{
		if (s_CurRewardType != RewardTabType.Fans)
		{
			s_CurRewardType = RewardTabType.Fans;
			if (m_Tab != null)
			{	
				m_Tab.Toggele(s_CurRewardType);
			}
			Show();
		}
	}
	
	public bool IsShow {
		set 
		{ 
			gameObject.SetActive (value);
		}
	}
	
	/// <summary>
	/// OnClickHelp does nothing until this has stored a callback.
	/// </summary>
	public void Init(Callback onClickHelp)
	{
		m_OnClickHelp = onClickHelp;
	}

	public void Show()
	{
		// True for the shortlisted tab, which selects the ShortlistedRank help key and shows
		// m_ObjShortlisted. The fans tab selects FansRank and shows m_ObjFans.
		bool _IsFans = s_CurRewardType == RewardTabType.Shortlisted;
		string pushKey = _IsFans ? "ShortlistedRank" : "FansRank";
		string _HelpString = StarShowData.GetHelpString(pushKey);
		IsShow = true;
		if (m_GridRankList != null)
		{
			// Both tabs get the same rank list; only the help text and the visible section differ.
			m_GridRankList.RefreshGrid(StarShowData.RankIndexList, null, null);
		}
		if (m_LblRule != null)
		{
			m_LblRule.text = _HelpString;
		}
		if (m_ObjShortlisted != null)
		{
			m_ObjShortlisted.SetActive (_IsFans);
		}
		if (m_ObjFans != null)
		{
			m_ObjFans.SetActive (!_IsFans);
		}
	}

	private void OnClickHelp()
	{
		if (m_OnClickHelp != null)
		{
			m_OnClickHelp ();
		}
	}
	
	private void OnClickClose ()
	{
		IsShow = false;
	}
}
