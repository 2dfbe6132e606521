/*
 * Shows one cloth that can be exchanged for charm medals as a row in a draggable list. The row
 * shows duration options in a pop list, the title granted for the charm level, the medal icon and
 * the cost. Discount state is read from the parent UILWStar_TitleCloth, and Update counts down the
 * remaining discount time, clearing the discount for the parent when it runs out. An exchange
 * click checks the charm level and owned items, then asks for confirmation before the parent sends
 * the request. Init subscribes to drag-finished and OnHideItem unsubscribes, so the two must be
 * paired.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Prefab;
using HutongGames.PlayMaker;

public class UILWStar_TitleClothItem : DragpanelItem
{
	[SerializeField]
	private GlobUI_GoodsItem mGlobGoods;
	[SerializeField]
	private UILabel mLableMedal;
	[SerializeField]
	private UIImageButton mBtnExchange;
	[SerializeField]
	private UILabel mLabelExchange;
	[SerializeField]
	private PopListPanel mPopListPanel;
	[SerializeField]
	private UILabel mLblTitle;
	[SerializeField]
	private UITexture mTexMedal;
	[SerializeField]
	private PlayMakerFSM mPlayMakerFsm;
	[SerializeField]
	private GameObject m_DiscountNode;
	[SerializeField]
	private UILabel m_DiscountLeftTime;

	private UILWStar_TitleCloth mUIControl;
	private UIDraggablePanel mDragPanel;
	private CExchangeExtern mExchangeInfo;
	/// <summary>
	/// mCurSelectIndex is the chosen duration option and resets to 0 in InitUI and OnHideItem.
	/// mCurItemIndex is the row index, kept so Refresh can rebuild the row.
	/// </summary>
	private int mCurSelectIndex;
	private int mCurItemIndex;
	/// <summary>
	/// Who can change the item to Fixed from Top, and vice versa
	/// </summary>
	private Transform mTL;
	private FsmBool mFsmBool;

	/// <summary>
	/// This instance is reused every frame to format the remaining discount time.
	/// </summary>
	private GameTime m_GameTime = new GameTime();

	private void Update()
	{
		if (mUIControl == null)
		{
			return;
		}

		if (mUIControl.Discount != 0)
		{
			// DiscountSurplusTime is compared on the realtimeSinceStartup clock. Once it is
			// reached, the discount is zeroed on the shared parent control, the discount node is
			// hidden, and the cost is shown again for the selected option.
			if (Time.realtimeSinceStartup >= mUIControl.DiscountSurplusTime)
			{
				mUIControl.Discount = 0;
				UIUtils.SetActive(m_DiscountNode, false);

				if (mExchangeInfo != null)
				{
					ShowConsumMedalNum(mExchangeInfo.GetConsumItemByIndex(mCurSelectIndex));
				}
			}

			// The countdown label shows the seconds left until DiscountSurplusTime on that same
			// clock.
			m_GameTime.UpdateTime((float)mUIControl.DiscountSurplusTime - Time.realtimeSinceStartup);
			UIUtils.LabelShow(m_DiscountLeftTime, m_GameTime.ToString());
		}
	}

	public override void OnCreate()
	{
		if (mPlayMakerFsm != null)
		{
			// The cached FSM variable is used by OnDragFinished, while InitUI looks the variable
			// up again on its own.
			mFsmBool = mPlayMakerFsm.FsmVariables.FindFsmBool("isTop");
		}
	}

	public override void OnHideItem()
	{
		UIUtils.SetTextureMainTexture(mTexMedal, null);
		if (LWStarData.ExchangeNeedItem != null)
			IconLoader.ReleaseTexture(LWStarData.ExchangeNeedItem.m_strIcon, LoadFinished);
		mExchangeInfo = null;
		mCurSelectIndex = 0;
		// This removes the handler added in Init; repeating Init without OnHideItem would
		// subscribe twice.
		mDragPanel.onDragFinished -= OnDragFinished;
	}

	public void Init(int index, CExchangeExtern exchangeInfo, UILWStar_TitleCloth control, UIDraggablePanel dragPanel, Transform tl)
	{
		mUIControl = control;
		mDragPanel = dragPanel;
		mTL = tl;
		dragPanel.onDragFinished += OnDragFinished;
		InitUI(index, exchangeInfo);
	}

	public void Refresh()
	{
		InitUI(mCurItemIndex, mExchangeInfo);
	}

	private void InitUI(int index, CExchangeExtern exchangeInfo)
	{
		mCurItemIndex = index;

		mExchangeInfo = exchangeInfo;

		mCurSelectIndex = 0;

		if (mPlayMakerFsm != null)
		{
			FsmBool isTop = mPlayMakerFsm.FsmVariables.FindFsmBool("isTop");
			if (isTop != null)
			{
				// The row index sets the initial state: for example, rows 0 and 1 start with isTop
				// false, and row 2 onward start true.
				isTop.
					Value = index >= 2;
			}
		}

		if (exchangeInfo != null)
		{
			// An already exchanged cloth gets a disabled button and the has-exchanged label.
			bool hasExchanged = LWStarData.HasExchanged(exchangeInfo.ExchangeItemID);
			UIUtils.SetButtonEnable(mBtnExchange, !hasExchanged);
			if (hasExchanged)
				UIUtils.LabelShow(mLabelExchange, "LWStar_ExchangeCloth_HasExchange");
			else
				UIUtils.LabelShow(mLabelExchange, "LWStar_ExchangeCloth_Exchange");

			if (mGlobGoods != null)
			{
				mGlobGoods.InitGlobItem(exchangeInfo.ExchangeItemID);
			}

			if (mPopListPanel != null)
			{
				mPopListPanel.CurIndex = 0;
				Dictionary<int, string> dics = new Dictionary<int, string>();

				// Option i corresponds to Matune[i], and the selected option index later picks the
				// matching consume and exchange entries.
				for (int i = 0; i < exchangeInfo.Matune.Count; ++i)
				{
					dics.Add(i, GetTimeDes(exchangeInfo.Matune[i]));
				}

				mPopListPanel.OptionDic = dics;
			}

			// 称号
			UIUtils.LabelShow(mLblTitle, TitleDataMgr.GetTitleNameByTitleID(LWStarDataMgr.GetTitleIDByCharmLv(exchangeInfo.CharmLv)));

			// 魅力勋章 图标
			if (LWStarData.ExchangeNeedItem != null)
				IconLoader.LoadTextureAsync(LWStarData.ExchangeNeedItem.m_strIcon, LoadFinished);
			
			// 消耗魅力勋章数量
			ShowConsumMedalNum(exchangeInfo.ConsumItemList.Count > 0 ? exchangeInfo.ConsumItemList[0] : null);

			// The first consume entry is shown at first, matching mCurSelectIndex 0; an empty list
			// shows a cost of 0.
			if (mUIControl != null)
			{
				// The discount node shows only when this cloth is in DiscountCloths and a discount
				// is active.
				UIUtils.SetActive(m_DiscountNode, mUIControl.DiscountCloths.Contains(exchangeInfo.ExchangeItemID) && mUIControl.Discount != 0);
			}
		}
	}

	/// <summary>
	/// 显示多少天，seconds是多少秒，return "1天"
	/// </summary>
	private string GetTimeDes(int seconds)
	{
		string templetStr = null;

		if (seconds == -1)
		{
			templetStr = SystemTips.GetTipsContent("ItemBag_Forever");
		}
		else
		{
			GameTime time = new GameTime(seconds);
			templetStr = time.Day + SystemTips.GetTipsContent("ItemBag_Day");
		}

		return templetStr;
	}

	/// <summary>
	/// 显示需要消耗魅力勋章的数量
	/// </summary>
	private void ShowConsumMedalNum(CItemReward itemReward)
	{
		bool bDiscount = false;
		// A null reward counts as a cost of 0.
		int consumCount = itemReward == null ? 0 : itemReward.Count;
		int discountCount = 0;

		if (mUIControl != null && mExchangeInfo != null)
		{
			discountCount = mUIControl.GetDiscountPrice(mExchangeInfo.ExchangeItemID, consumCount);

			// The discount template appears only when the discounted price differs from the
			// original. For example, 100 versus 80 shows the template with 80, while equal prices
			// show the plain count.
			bDiscount = consumCount != discountCount;
		}

		UIUtils.LabelShow(mLableMedal,
			bDiscount ? "LWStar_ExchangeShowDiscount" : consumCount.ToString(), discountCount);
	}

	private void LoadFinished(string iconName)
	{
		Texture texture = IconLoader.GetTexture(iconName);
		UIUtils.SetTextureMainTexture(mTexMedal, texture);
	}

	/// <summary>
	/// 点击兑换
	/// </summary>
	private void OnClickExchangeBtn()
	{
		if (mExchangeInfo != null)
		{
			// 如果没有达到指定魅力等级
			if (LWStarData.CharmLevel < mExchangeInfo.CharmLv)
			{
				// "魅力等级不够，无法兑换"
				DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("LWStar_ExchangeFailCharmLvNotEnough"));
			}
			else
			{
				CItemReward itemReward = mExchangeInfo.GetConsumItemByIndex(mCurSelectIndex);
				CItemInfo exchangeInfo = ItemDataMgr.GetByID(mExchangeInfo.ExchangeItemID);

				// 兑换物品合法
				if (itemReward != null && exchangeInfo != null)
				{
					System.String strHint = null;
					// Owned count and price are captured here; the yes handler reuses these values
					// rather than re-reading them.
					uint ownCount = CommonLogic.GetAllItemTotalCount(itemReward.ItemId);
					int consumCount = mUIControl.GetDiscountPrice(mExchangeInfo.ExchangeItemID, itemReward.Count);
					string consumItemName = LWStarData.ExchangeNeedItem.m_strName;

					// 物品足够
					if (ownCount >= consumCount)
					{
						strHint = SystemTips.GetTipsContent("LWStar_ExchangeCloth_ExchangeEnoughTips",
							consumCount, consumItemName, exchangeInfo.m_strName);
					}
					// 物品不足
					else
					{
						strHint = SystemTips.GetTipsContent("LWStar_ExchangeCloth_ExchangeNotEnoughTips",
							consumCount, consumItemName, exchangeInfo.m_strName);
					}

					// 弹出兑换确认框
					TipsBoxControl.ShowYesNoTipsBox(strHint,
						delegate()
						{
							// 物品足够
							if (ownCount >= consumCount)
							{
								mUIControl.SendExchangeReq(mExchangeInfo.GetExchangeItemByIndex(mCurSelectIndex),
									mExchangeInfo.GetIndexId(mCurSelectIndex), this);
							}
							// 物品不足
							else
							{
								DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("LWStar_ExchangeCloth_ItemNotEnough", consumItemName));
							}
						});
				}
			}
		}
	}

	/// <summary>
	/// Stores the chosen option index, which is used by exchange clicks and by the discount expiry
	/// in Update, and shows that option's cost.
	/// </summary>
	private void OnChangeBranchTaskType(int index)
	{
		mCurSelectIndex = index;

		if (mExchangeInfo != null)
		{
			ShowConsumMedalNum(mExchangeInfo.GetConsumItemByIndex(index));
		}
	}

	private void OnDragFinished()
	{
		if (mTL != null && mFsmBool != null)
		{
			// isTop becomes true when the row's world y is below mTL's y after a drag ends.
			mFsmBool.Value = transform.position.y < mTL.position.y;
		}
	}
}
