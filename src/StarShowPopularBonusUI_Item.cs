/*
 * Renders one popularity reward tier as a list row: a header with the tier id, a claim button and
 * a grid of reward goods. Init stores the tier, resets the goods cache and then fills the header,
 * button and goods in that order. The button is enabled from IsCanReward, and its label comes from
 * comparing the tier id with the current popularity. The click handler sends a claim request for
 * the stored tier. OnHideItem clears the stored tier, so a click after hiding logs an error
 * instead of sending.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;

public class StarShowPopularBonusUI_Item : DragpanelItem
{
	[SerializeField]
	private UILabel mSentimentLabel;

	[SerializeField]
	private UIImageButton mBonusBtn;

	[SerializeField]
	private UILabel mBonusBtnLabel;

	[SerializeField]
	private UISimpleGrid mSimpleGrid;

	[SerializeField]
	private GameObject mGoodsItemPrefab;

	/// <summary>
	/// Created on the first Init and reset on every Init, so a pooled row never keeps goods from
	/// the tier it showed before.
	/// </summary>
	private DragpanelItemCache<GlobUI_GoodsItem> mItemCache;

	private StarShowPopularityInfo mPopularityInfo;

	public void Init( StarShowPopularityInfo popularityInfo )
	{
		mPopularityInfo = popularityInfo;
		if ( mItemCache == null )
		{
			mItemCache = new DragpanelItemCache<GlobUI_GoodsItem>( mGoodsItemPrefab , mSimpleGrid );
		}
		mItemCache.ResetCache();
		if ( popularityInfo != null )
		{
			// The tier id goes in as the second tips argument, after an empty first one.
			mSentimentLabel.text = SystemTips.GetTipsContent( "StarShowPopularityBonus_HeadShow_Txt" , new string[]{string.Empty , popularityInfo.m_nID.ToString()} );
			HandleBtn( popularityInfo );
			HandleItem( popularityInfo );
		}
	}

	public override void OnHideItem()
	{
		mPopularityInfo = null;
	}

	private void HandleBtn( StarShowPopularityInfo popularityInfo )
	{
		mBonusBtn.isEnabled = popularityInfo.IsCanReward;
		// Tiers above the current popularity are unreached; the current tier counts as reached
		// only once the maximum has finished; lower tiers are reached. For example, with
		// popularity 5, tier 3 gets the claim or already-claimed label.
		if ( popularityInfo.m_nID > StarShowSignInfoData.CurrentPopularity )
		{
			mBonusBtnLabel.text = SystemTips.GetTipsContent( "StarShowPopularityBonus_NotReward" );
		}
		else if ( popularityInfo.m_nID == StarShowSignInfoData.CurrentPopularity )
		{
			if ( StarShowSignInfoData.IsPopularityMaxHasFinished() == true )
			{
				ShowRewardBtnStatus( popularityInfo );
			}
			else
			{
				mBonusBtnLabel.text = SystemTips.GetTipsContent( "StarShowPopularityBonus_NotReward" );
			}
		}
		else
		{
			ShowRewardBtnStatus( popularityInfo );
		}
	}

	private void ShowRewardBtnStatus( StarShowPopularityInfo popularityInfo )
	{
		if ( popularityInfo.IsCanReward == true )
		{
			mBonusBtnLabel.text = SystemTips.GetTipsContent( "StarShowPopularityBonus_Reward_Txt" );
		}
		else
		{
			mBonusBtnLabel.text = SystemTips.GetTipsContent( "StarShowPopularityBonus_AlreadyReward_Txt" );
		}
	}

	private void HandleItem( StarShowPopularityInfo popularityInfo )
	{
		if ( popularityInfo.m_nReward != null )
		{
			GlobUI_GoodsItem mItem = null;
			// Money, then bound money, then listed items each take the next cache slot in that
			// order; when OccupyItem returns null, that good is skipped.
			if ( popularityInfo.m_nReward.m_nMoney > 0 )
			{
				mItem = mItemCache.OccupyItem();
				if ( mItem != null )
				{
					mItem.InitMoney( popularityInfo.m_nReward.m_nMoney );
				}
			}
			if ( popularityInfo.m_nReward.m_nBindMoney > 0 )
			{
				mItem = mItemCache.OccupyItem();
				if ( mItem != null )
				{
					mItem.InitMbindcoin( popularityInfo.m_nReward.m_nBindMoney );
				}
			}

			RewardItemElem mRewardItemElem = null;
			for ( int i = 0 ; i < popularityInfo.m_nReward.m_ListRewardItems.Count ; i ++ )
			{
				mRewardItemElem = popularityInfo.m_nReward.m_ListRewardItems[i];
				// Null entries are skipped and take no slot.
				if ( mRewardItemElem != null )
				{
					mItem = mItemCache.OccupyItem();
					if ( mItem != null )
					{
						mItem.InitGlobItem( mRewardItemElem.ItemId , mRewardItemElem.Count , mRewardItemElem.Matune );
					}
				}
			}
		}
	}

	private void OnBonusClicks()
	{
		// Uses the tier stored by Init rather than reading it from the button.
		if ( mPopularityInfo != null )
		{
			StarShowSignInfoData.SendGetPopularityRewardsReq( mPopularityInfo.m_nID );
		}
		else
		{
			Debug.LogError( "mPopularityInfo is null" );
		}
	}
}
