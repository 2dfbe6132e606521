/*
 * Shows one head border category tab with its name, a red point and a radio-style check.
 * SetOverlappedItemCtrl must run for the checkbox to report to this object and group with the
 * other tabs under the grid. InitItem and RefreshItem fill the label and red point, and check the
 * tab matching the controller's current tab. While enabled, the tab refreshes its red point
 * whenever the current head border changes. Checking the tab asks the controller to list that
 * tab's head borders.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.HeadBorder;
using PrideLor.Client.Logic.HeadBorder;
using UnityEngine;

public class UIHeadBorder_TabItem : OverlappedItemBase
{
    [SerializeField]
    private UILabel mLblBtnName;
    [SerializeField]
    private UICheckboxExtern mCheckBoxExtern;
    [SerializeField]
    private UISprite mSprRedPoint;

    UIHeadBorder_Ctrl mCtrl;
    CHeadBorderTabInfo mTabInfo;

    public override void InitItem(object data)
    {
        mTabInfo = data as CHeadBorderTabInfo;
        FillData();
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        mTabInfo = null;
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        mCtrl = ctrl as UIHeadBorder_Ctrl;

        if (mCtrl != null && grid != null && mCheckBoxExtern != null)
        {
            // Checkbox events go to this object, and the grid acts as the radio root so its tabs
            // exclude each other.
            mCheckBoxExtern.eventReceiver = gameObject;
            mCheckBoxExtern.radioButtonRoot = grid.transform;
        }
    }

    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so hidden tabs receive no
        // updates.
        HeadBorderData.CurrentHeadBorderChangedEvent += HeadBorderChanged;
    }

    void OnDisable()
    {
        HeadBorderData.CurrentHeadBorderChangedEvent -= HeadBorderChanged;
    }

    private void HeadBorderChanged(ushort headBoderID)
    {
        // The changed ID is not used; the red point is recomputed for the whole tab.
        if (mTabInfo == null)
        {
            return;
        }

        UIUtils.SetActive(mSprRedPoint, HeadBorderData.GetRedPointStateByTabID(mTabInfo.TabID));
    }

    private void FillData()
    {
        if (mTabInfo == null)
        {
            return;
        }

        UIUtils.LabelShow(mLblBtnName, mTabInfo.TabName);
        UIUtils.SetActive(mSprRedPoint, HeadBorderData.GetRedPointStateByTabID(mTabInfo.TabID));
        // Only the matching tab is set checked here; a non-matching tab is left as it is.
        if (mCtrl != null && mCheckBoxExtern != null)
        {
            if (mCtrl.CurrentTabID == mTabInfo.TabID)
            {
                mCheckBoxExtern.CheckedInstantly = true;
            }
        }
    }

    private void OnClickItemBtn(bool isCheck)
    {
        // Unchecked events are ignored, so only the newly checked tab reloads the list.
        if (!isCheck)
        {
            return;
        }

        if (mCtrl != null && mTabInfo != null)
        {
            mCtrl.ShowPhotoBoxListByTabID(mTabInfo.TabID);
        }
    }
}
