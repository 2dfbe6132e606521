/*
 * Shows a panel with a title and one row for each popularity reward tier. InitUIView activates the
 * panel, creates the row cache on first use, and fills the title and rows. Closing resets the
 * rows, clears the popularity data and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;

public class StarShowPopularUI_Bonus : MonoBehaviour
{
	[SerializeField]
	private UILabel mTitleLabel;

	[SerializeField]
	private UISimpleGrid mSimpleGrid;

	[SerializeField]
	private GameObject mBonusItemPrefab;

	private DragpanelItemCache<StarShowPopularBonusUI_Item> m_bonusCache;
	public void InitUIView()
	{
		gameObject.SetActive( true );
		if ( m_bonusCache == null )
		{
			m_bonusCache = new DragpanelItemCache<StarShowPopularBonusUI_Item>( mBonusItemPrefab , mSimpleGrid );
		}
		FillData();
	}

	private void FillData()
	{
		HandleTitle();
		HandleItem();
	}

	private void HandleTitle()
	{
		int mRewardNum = StarShowSignInfoData.GetPopularityRewardsNum;
		// A count of zero uses a text with no number; a count of 3 passes "3" as the second tips
		// argument.
		if ( mRewardNum == 0 )
		{
			mTitleLabel.text = SystemTips.GetTipsContent( "StarShowPopularityBonus_Txt_0" );
		}
		else
		{
			mTitleLabel.text = SystemTips.GetTipsContent( "StarShowPopularityBonus_Txt_1" , new string[]{string.Empty , mRewardNum.ToString()} );
		}
	}

	private void HandleItem()
	{
		// Rows are reset before refilling, so opening the panel again replaces the old rows
		// instead of adding to them.
		HideAllItem();
		List<StarShowPopularityInfo> mList = StarShowSignInfoData.GetSortPopularityData();
		for ( int i = 0 ; i < mList.Count ; i ++ )
		{
			StarShowPopularBonusUI_Item mItem = m_bonusCache.OccupyItem();
			if ( mItem != null )
			{
				mItem.Init( mList[i] );
			}
		}
	}

	private void HideAllItem()
	{
		// The cache can still be null if the close handler runs before InitUIView.
		if ( m_bonusCache != null )
		{
			m_bonusCache.ResetCache();
		}
	}

	private void OnCloseClick()
	{
		HideAllItem();
		StarShowSignInfoData.ClearPopularityData();
		gameObject.SetActive( false );
	}
}
