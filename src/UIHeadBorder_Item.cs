/*
 * Shows one head border entry in a scrolling list: its name, red point, locked state and selection
 * highlight, and passes clicks to the controller. OnCellCreate links the item once to the
 * controller's selectedEvent and to the draggable panel. OnCellShow binds the entry and refreshes
 * every visual from HeadBorderData, and OnCellHide clears the binding. A click clears the red
 * point, records the entry as checked and asks the controller to switch to it.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.HeadBorder;
using PrideLor.Client.Logic.HeadBorder;
using UnityEngine;

public class UIHeadBorder_Item : DragpanelItem
{
    [SerializeField]
    private UILabel mLblName;
    [SerializeField]
    private UISprite mSelected;
    [SerializeField]
    private UISprite mSprLocked;
    [SerializeField]
    private UIDragPanelContents mDragContent;
    [SerializeField]
    private UISprite mSprRedPoint;

    private UIHeadBorder_Ctrl mCtrl;
    [SerializeField]
    private Color mColorNoGet = Color.white;
    [SerializeField]
    private Color mColorGet = Color.white;

    private CHeadBorderInfo mPhotoBoxInfo;

    /// <summary>
    /// attachData must hold the controller at index 0 and the panel at index 1; a non-controller at
    /// index 0 leaves mCtrl null, so selection events and clicks are then ignored.
    /// </summary>
    private void OnCellCreate(List<object> attachData)
    {
        mCtrl = attachData[0] as UIHeadBorder_Ctrl;
        if (mCtrl != null) mCtrl.selectedEvent += Selected;

        UIDraggablePanel panel = attachData[1] as UIDraggablePanel;
        mDragContent.draggablePanel = panel;
    }

    private void OnCellShow(object data)
    {
        mPhotoBoxInfo = data as CHeadBorderInfo;

        // Runs after mPhotoBoxInfo is assigned because Selected compares against it; with a null
        // entry the highlight is left unchanged.
        Selected(HeadBorderData.CurrentPhotoBoxID);

        if (mPhotoBoxInfo != null)
        {
            UIUtils.LabelShow(mLblName, mPhotoBoxInfo.PhotoBoxName);

            UIUtils.SetActive(mSprRedPoint, HeadBorderData.GetRedPointState(mPhotoBoxInfo.PhotoBoxID));

            SetShowInfo(HeadBorderData.IsGet(mPhotoBoxInfo.PhotoBoxID));
        }
    }

    private void OnCellHide()
    {
        // With the entry cleared, later selectedEvent calls leave this hidden cell's highlight
        // untouched.
        mPhotoBoxInfo = null;
    }

    private void SetShowInfo(bool isGet)
    {
        mLblName.color = isGet ? mColorGet : mColorNoGet;
        UIUtils.SetActive(mSprLocked, !isGet);
    }

    private void Selected(ushort photoBoxID)
    {
        if (mPhotoBoxInfo != null)
        {
            if (mPhotoBoxInfo.PhotoBoxID == photoBoxID)
            {
                mSelected.alpha = 1;
            }
            else
            {
                mSelected.alpha = 0;
            }
        }
    }

    // 点击列表Item回调
    private void OnClickItem()
    {
        if (mCtrl != null)
        {
            // The red point is hidden locally at once instead of waiting for a reshow to read the
            // checked state.
            UIUtils.SetActive(mSprRedPoint, false);
            HeadBorderData.SetHeadBoderChecked(mPhotoBoxInfo.PhotoBoxID);
            mCtrl.RequestChangePhotoBox(mPhotoBoxInfo.PhotoBoxID);
        }
    }
}
