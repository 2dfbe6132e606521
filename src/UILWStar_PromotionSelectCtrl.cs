/*
 * Panel that lists the promote ways of one promotion in an overlapped grid, with pages of
 * mItemCount items. InitUI shows the panel, loads the promotion detail and opens the page that
 * holds the next charm level. The grid calls OnUpdatePage on each page change, which centers a
 * short last page. StartChallenge forwards the chosen way to the owning UILWStar_PromotionCtrl.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Logic.LWStar;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;

public class UILWStar_PromotionSelectCtrl : MonoBehaviour, IUpdatePageHandler
{
    [SerializeField]
    OverlappedGrid mOverlapGrid;

    UILWStar_PromotionCtrl mPromoteControl;
    bool mHasChanged;
    List<Vector3> mCachedItemPos;
    int mItemCount = 4;
    byte mPromotionId;

    public UILWStar_PromotionCtrl PromoteControl
    {
        get { return mPromoteControl; }
    }

    public void OnUpdatePage(int curPage, int totalPage)
    {
        if (mOverlapGrid == null)
        {
            return;
        }

        if (mOverlapGrid.Unit == null)
        {
            return;
        }

        if (mOverlapGrid.Unit.ItemMgr == null)
        {
            return;
        }

        if (mOverlapGrid.Unit.ItemMgr.GetSimpleGrid() == null)
        {
            return;
        }

        // The first call records item positions as the full-page layout, and later calls restore
        // items from these positions.
        if (mCachedItemPos == null)
        {         
            mCachedItemPos = new List<Vector3>();
            OverlappedItemBase item = null;
            for (int i = 0; i < mItemCount; ++i)
            {
                item = mOverlapGrid.Unit.ItemMgr.GetItem(i);
                if (item != null)
                {
                    mCachedItemPos.Add(item.transform.localPosition);
                }
            }
        }

        // For example, with 10 entries, page 2 gives begin 8 and end 11, which is clamped to 9, so
        // the count is 2.
        int itemIndexBegin = curPage * mItemCount;
        int itemIndexEnd = itemIndexBegin + mItemCount - 1;
        if (itemIndexEnd >= mOverlapGrid.InfoList.Count)
        {
            itemIndexEnd = mOverlapGrid.InfoList.Count - 1;
        }

        int itemCount = itemIndexEnd - itemIndexBegin + 1;
        // A full page only needs its positions restored if a short page shifted them earlier,
        // which mHasChanged tracks.
        if (itemCount == mItemCount)
        {
            if (mHasChanged)
            {
                if (mOverlapGrid.Unit.ItemMgr != null)
                {
                    OverlappedItemBase item = null;
                    for (int i = 0; i < mItemCount; ++i)
                    {
                        item = mOverlapGrid.Unit.ItemMgr.GetItem(i);
                        if (item != null && i < mCachedItemPos.Count)
                        {
                            item.transform.localPosition = mCachedItemPos[i];
                        }
                    }
                }

                mHasChanged = false;
            }
        }
        else
        {
            OverlappedItemBase item = null;
            Vector3 itemPos = Vector3.zero;
            // Items are shifted right by half the width of the empty slots. For example, 2 empty
            // slots times the cell width, divided by 2, is one cell, which centers two items.
            float cellWidth = (((float)(mItemCount - itemCount)) * mOverlapGrid.Unit.ItemMgr.GetSimpleGrid().CellWidth) / 2.0f;
            for(int i = 0;i<itemCount;++i)
            {
                item = mOverlapGrid.Unit.ItemMgr.GetItem(i);
                if (item != null)
                {
                    if (i < mCachedItemPos.Count)
                    {
                        item.transform.localPosition = mCachedItemPos[i];
                    }

                    itemPos = item.transform.localPosition;
                    itemPos.x += cellWidth;
                    item.transform.localPosition = itemPos;
                }
            }

            mHasChanged = true;
        }
    }

    public void InitUI(UILWStar_PromotionCtrl control, byte promotionId)
    {
        mPromoteControl = control;
        mPromotionId = promotionId;
        this.gameObject.SetActive(true);
        List<CPromoteWay> promotionDetail = StaticData.LWStarDataMgr.GetPromotionDetail(promotionId);
        if (mOverlapGrid != null && promotionDetail != null)
        {
            int curPage = 0;
            for (int i = 0; i < promotionDetail.Count; ++i)
            {
                if (promotionDetail[i].CharmLevel == LWStarData.CharmLevel + 1)
                {
                    // Page size here is fixed at 4, matching mItemCount's default; index 5 gives
                    // page 1. If no entry is at the next level, page 0 is shown.
                    curPage = (i) / 4;
                    break;
                }
            }

            mOverlapGrid.RefreshGrid(promotionDetail, this, this);
            mOverlapGrid.ShowPage(curPage);
        }
    }

    /// <summary>
    /// Rebuilds the panel with the stored controller and promotion id; the opponent picker's close
    /// callback uses this.
    /// </summary>
    public void ResumeUI()
    {
        this.InitUI(mPromoteControl, mPromotionId);
    }

    public void HideUI()
    {
        this.gameObject.SetActive(false);
    }

    public void StartChallenge(CPromoteWay promoteWay)
    {
        if (mPromoteControl != null)
        {
            mPromoteControl.StartChallenge(promoteWay);
        }
    }

    void OnClickCloseBtn()
    {
        // Closing the panel completes the Promotion_Guide_PointBackBtn guide step when the guide
        // manager is reachable.
        if(mPromoteControl != null && mPromoteControl.MainCtrl != null && mPromoteControl.MainCtrl.GuideMgr != null)
        {
            mPromoteControl.MainCtrl.GuideMgr.FinishGuide(ELWStarGuideStep.Promotion_Guide_PointBackBtn);
        }

        this.gameObject.SetActive(false);
    }
}
