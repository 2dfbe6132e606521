/*
 * Shows the lottery options of one privilege and launches a lottery after the player confirms.
 * InitUI fills the title, usage count, option grid and privilege header, and option items report
 * the checked lottery through SetLotteryIndex. The lottery button asks for confirmation with the
 * cost and time. On yes, DoIt sends the launch request if the player's balance covers the cost,
 * and otherwise offers a recharge.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.SystemSetting;

public class UILWStar_LotteryCtrl : MonoBehaviour 
{
    [SerializeField]
    private UILabel mLabelTitle;
    [SerializeField]
    private OverlappedGrid mOverlapGrid;
    [SerializeField]
    private UILWStar_PrivilegeBaseCtrl mPrivilegeBaseCtrl;
    [SerializeField]
    private UILabel mLblLeftNum;

    private CLWStarPrivilegeInfo mPrivilegeInfo;
    /// <summary>
    /// LotteryID reported by the checked option item; 0 until one is checked.
    /// </summary>
    private byte mLotteryIndex;

    public void InitUI(CLWStarPrivilegeInfo privilegeInfo)
    {
        mPrivilegeInfo = privilegeInfo;

        gameObject.SetActive(true);

        UIUtils.LabelShow(mLabelTitle, privilegeInfo.Name);
        // Shows the used count over the allowed uses, e.g. 2 used of 5 gives "2/5".
        UIUtils.LabelShow(mLblLeftNum, LWStarData.GetPrivilegeUsedCount(privilegeInfo.PrivilegeID) + "/" + privilegeInfo.UseTimes);
        if (LWStarData.sLotteryInfoList != null && mOverlapGrid != null)
        {
            mOverlapGrid.RefreshGrid(LWStarData.sLotteryInfoList, this);
        }

        if (mPrivilegeBaseCtrl != null)
        {
            mPrivilegeBaseCtrl.InitUI(privilegeInfo, false);
        }

       

    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    //仅仅设置抽奖的索引
    public void SetLotteryIndex(byte index)
    {
        mLotteryIndex = index;
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    private void OnClickLotteryBtn()
    {
        LotteryInfo lotteryInfo = LWStarData.GetLotteryInfo(mLotteryIndex);
        if (lotteryInfo != null)
        {
            // The open time is taken as whole seconds and shown in minutes, e.g. 90 becomes 1.5.
            System.TimeSpan timeSpan = new System.TimeSpan(0, 0, (int)lotteryInfo.OpenSurplusTime);
            string strTip = SystemTips.GetTipsContent("LWStar_Lottery_AskTip", lotteryInfo.CurrencyValue, timeSpan.TotalMinutes);
            // The lottery info is handed to DoIt as the callback data.
            TipsBoxControl.ShowYesNoTipsBox(strTip, new CallBKWithData(DoIt), lotteryInfo);
        }
    }

    private void DoIt(object o)
    {
        LotteryInfo lotteryInfo = (LotteryInfo)o;
        if (lotteryInfo != null && CommonLogic.GetMainPlayerPayInfo() != null)
        {
            uint curMB = CommonLogic.GetMainPlayerPayInfo().PriceM;
            // A balance equal to the cost is enough.
            if (curMB >= lotteryInfo.CurrencyValue)
            {
                LWStarMsgSender.SendLaunchLotteryReq(mPrivilegeInfo.PrivilegeID, mLotteryIndex);
            }
            else
            {
                QueryWhetherNeedCharge();
            }
        }
    }

    private void QueryWhetherNeedCharge()
    {
        string msgContent = SystemTips.GetTipsContent("Goods_AskForCharge");
        string normalContent = SystemTips.GetTipsContent("All_Recharge");
        TipsBoxControl.ShowYesNoTipsBox(msgContent, normalContent, new CallBKNoData(AskForCharge));
    }

    private void AskForCharge()
    {
        // Recharge needs both the function switch and the charge setting to be open; otherwise the
        // player is told it is not open.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }
}
