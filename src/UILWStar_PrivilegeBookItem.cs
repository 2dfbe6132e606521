/*
 * One privilege entry in the privilege grid. It shows the name, the introduction, and either
 * today's use count or the title needed to unlock the privilege. The view buttons are enabled only
 * when that count is positive. Rewards for the main player's sex are shown mGoodsItemArr.Length at
 * a time, and the left and right arrows and the page indicator follow mCurPage and MaxPage. The
 * detail button hands the privilege to the owning UILWStar_PrivilegeCtrl, which opens its popup.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Item;
using System.Collections.Generic;

public class UILWStar_PrivilegeBookItem : OverlappedItemBase
{


    #region Filed

    [SerializeField]
    private UILabel mLabelPrivilegeName;

    [SerializeField]
    private UILabel mLabelPrivilegeIntroduction;

    [SerializeField]
    private UILabel mLabelPrivilegeCount;


    [SerializeField]
    private UIImageButton mImageBtnView;
    [SerializeField]
    private UIImageButton mImageBtnView2;

    /// <summary>
    /// 奖励物品
    /// </summary>
    [SerializeField]
    private GlobUI_GoodsItem[] mGoodsItemArr;

    [SerializeField]
    private GameObject mGoLeft;

    [SerializeField]
    private GameObject mGoRight;

    [SerializeField]
    private StarShowPage mPageCtrl;

    #endregion

    #region Property

    private UILWStar_PrivilegeCtrl mPrivilegeControl;
    private CLWStarPrivilegeInfo privilegeInfo;

    /// <summary>
    /// Zero-based reward page; FillData resets it to 0 on every fill.
    /// </summary>
    private int mCurPage;
    #endregion

    #region Interface

    public override void InitItem(object data)
    {
        if (data != null)
        {
            privilegeInfo = (CLWStarPrivilegeInfo)data;
            // Filled only when data is not null; null keeps the previous privilege without
            // redrawing.
            FillData();
        }
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        privilegeInfo = null;
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        mPrivilegeControl = (UILWStar_PrivilegeCtrl)ctrl;
    }

    #endregion

    #region Private Method

    private int MaxPage
    {
        get
        {
            int maxPage = 0;
            if (privilegeInfo != null && mGoodsItemArr != null)
            {
                // Last zero-based page: 7 rewards with 3 slots give (7 - 1) / 3 = 2, so pages 0 to
                // 2; 0 rewards give -1 / 3, which integer division truncates to 0.
                maxPage = (privilegeInfo.GetRewardInfo(CommonLogic.GetMainPlayerSexType()).Count - 1) / mGoodsItemArr.Length;
            }
            return maxPage;
        }
    }

    private void FillData()
    {
        if (privilegeInfo != null)
        {
            mLabelPrivilegeName.text = privilegeInfo.Name;
            mLabelPrivilegeIntroduction.text = privilegeInfo.Introduction;

            bool isEnable = false;
            if (privilegeInfo.IsUnLock)
            {
                int useCount = LWStarData.GetPrivilegeUsedCount(privilegeInfo.PrivilegeID);
                UIUtils.LabelShow(mLabelPrivilegeCount, "LWStar_BookItemTodayCount", useCount, privilegeInfo.UseTimes);
                // The buttons are enabled only when GetPrivilegeUsedCount returns more than 0; a
                // locked privilege leaves them disabled.
                isEnable = useCount > 0;
            }
            else
            {
                // Finds the title level needed at the charm level one above the current
                // LWStarData.CharmLevel and shows that title's name.
                uint needLv = LWStarDataMgr.GetPrivilegeUnLockNeedTitleLevel((byte)(LWStarData.CharmLevel + 1), privilegeInfo.PrivilegeID);
                UIUtils.LabelShow(mLabelPrivilegeCount, "LWStar_BookItemUnavailable", TitleDataMgr.GetTitleNameByTitleID(needLv));
            }

            UIUtils.SetButtonEnable(mImageBtnView, isEnable);
            UIUtils.SetButtonEnable(mImageBtnView2, isEnable);
            mCurPage = 0;
            RefreshReward();
        }
    }

    private void OnClickDetailBtn()
    {
        if (mPrivilegeControl != null)
        {
            mPrivilegeControl.OpenPopupUI(privilegeInfo);
        }
    }

    private void RefreshReward()
    {
        if (mGoodsItemArr != null)
        {
            int perPageCount = mGoodsItemArr.Length;

            int goodsIndex = 0;
            CItemReward reward = null;
            List<CItemReward> rewardList = privilegeInfo.GetRewardInfo(CommonLogic.GetMainPlayerSexType());
            for (int i = 0; i < perPageCount; ++i)
            {
                reward = null;
                if (mGoodsItemArr[i] != null)
                {
                    // Slot i on page p shows reward p * perPageCount + i; with 3 slots, page 1
                    // shows rewards 3, 4 and 5, and slots past the end of the list are hidden.
                    goodsIndex = mCurPage * perPageCount + i;
                    if (rewardList != null && goodsIndex < rewardList.Count)
                    {
                        reward = rewardList[goodsIndex];
                    }
                    UIUtils.SetActive<GlobUI_GoodsItem>(mGoodsItemArr[i], null != reward);
                    if (reward != null)
                    {
                        // ItemId is compared as a goods type: money and bind money rewards use
                        // their own display, and anything else is shown as an item.
                        if ((Goods_Type)reward.ItemId == Goods_Type.Goods_Type_Money)
                        {
                            mGoodsItemArr[i].InitMoney(reward.Count);
                        }
                        else if ((Goods_Type)reward.ItemId == Goods_Type.Goods_Type_BindMoney)
                        {
                            mGoodsItemArr[i].InitMbindcoin(reward.Count);
                        }
                        else
                        {
                            mGoodsItemArr[i].InitGlobItem(reward);
                        }
                    }
                }
            }
        }

        UIUtils.SetActive(mGoLeft, mCurPage > 0);
        // Both arrows hide when all rewards fit on one page, because MaxPage is then 0.
        UIUtils.SetActive(mGoRight, mCurPage < MaxPage);
        ShowPage(MaxPage);
    }

    private void ShowPage( int maxPage)
    {
        // The page indicator takes a page count, hence maxPage + 1; with a single page it is reset
        // instead.
        if (mPageCtrl != null && maxPage > 0)
        {
            mPageCtrl.OnUpdatePage(mCurPage, maxPage + 1);
        }
        else if (mPageCtrl != null)
        {
            mPageCtrl.ResetCache();
        }
    }

    private void OnClickNextBtn()
    {
        // Next and previous keep the page between 0 and MaxPage and redraw only when the page
        // actually changes.
        if (mCurPage < MaxPage)
        {
            ++mCurPage;
            RefreshReward();
        }
    }

    private void OnClickPreBtn()
    {
        if (mCurPage > 0)
        {
            --mCurPage;
            RefreshReward();
        }
    }

    #endregion
}
