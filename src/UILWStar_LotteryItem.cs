/*
 * Displays one lottery option's cost, charm value and maximum players in the overlapped grid, and
 * reports its LotteryID to the lottery controller when its checkbox is checked.
 */
using UnityEngine;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Common;

public class UILWStar_LotteryItem : OverlappedItemBase
{
    [SerializeField]
    private UILabel mLabelCurrencyValue;
    [SerializeField]
    private UILabel mLableCharm;
    [SerializeField]
    private UILabel mLabelMaxJoinNum;
    [SerializeField]
    private UICheckboxExtern mCheckBox;

    private UILWStar_LotteryCtrl mLotteryCtrl;
    private LotteryInfo mLotteryInfo;
 
    public override void InitItem(object data)
    {
        mLotteryInfo = (LotteryInfo)data;

        // The item at index 0 is checked on init, so one option starts selected.
        if(CurIndex == 0 && mCheckBox != null)
        {
            mCheckBox.CheckedInstantly = true;
        }
        FillData();
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        mLotteryInfo = null;
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        mLotteryCtrl = (UILWStar_LotteryCtrl)ctrl;
        if(mCheckBox != null)
        {
            // The grid transform serves as the radio-button root for this item's checkbox.
            mCheckBox.radioButtonRoot = grid.transform;
        }

    }

    private void FillData()
    {
        if (mLotteryInfo != null)
        {
            UIUtils.LabelShow(mLabelCurrencyValue, mLotteryInfo.CurrencyValue.ToString());
            UIUtils.LabelShow(mLableCharm, "LWStar_LotteryGetCharmValue", mLotteryInfo.CharmValue);
            UIUtils.LabelShow(mLabelMaxJoinNum, "LWStar_LotteryMaxPerson", mLotteryInfo.MaxJoinNum);
        }
        else
        {
            Debug.LogError("mLotteryInfo is null");
        }
    }

    private void OnCheckItemSelf(bool isCheck)
    {
        // Only a check, not an uncheck, updates the selection, and nothing happens until the
        // controller and data are set.
        if (isCheck && mLotteryInfo != null && mLotteryCtrl != null)
        {
            mLotteryCtrl.SetLotteryIndex(mLotteryInfo.LotteryID);
        }
    }
}
