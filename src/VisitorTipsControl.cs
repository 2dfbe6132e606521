/*
 * Visitor-account tips window. It shows either the login-success or the recharge variant of the
 * text and buttons, together with the visitor reward list. Showing it sets
 * VisitorRewardData.NeedCallBack, and cancelling clears it again. A login-success showing also
 * clears NeedShowTips. The bind button only sends the bind request and leaves the window open.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;


public class VisitorTipsControl : UIWnd
{
    [SerializeField]
    private UILabel m_Titlelbl;
    [SerializeField]
    private UILabel m_TipsPartOne;
    [SerializeField]
	private UILabel m_TipsPartTwo;

    [SerializeField]
    private GameObject m_CloseBtn;
    [SerializeField]
    private GameObject m_CancelBtn;
    [SerializeField]
    private GameObject m_BindBtn;

    [SerializeField]
    private VisitorRewardList m_VisitorRewardList;

    [SerializeField]
    private Vector3 m_Posleft = Vector3.zero;
    [SerializeField]
    private Vector3 m_PosCenter = Vector3.zero;

    /// <summary>
    /// Tip type of the current showing, taken from the window data.
    /// </summary>
    private PrideLor.Client.Common.VisitorTipsType m_VistiorType;

    /// <summary>
    /// Replaced by the window data on each showing that carries ExData.
    /// </summary>
    private VisitorTipsParam m_VisitorInfo = new VisitorTipsParam();

    public override UIFlag UIID
    {
        get { return UIFlag.ui_vistiortips; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData, nothing is set or redrawn and the window shows its previous content.
        if (wndData != null && wndData.ExData != null)
        {
            m_VisitorInfo = (VisitorTipsParam)wndData.ExData;
            if (m_VisitorInfo != null)
            {
                // Any showing with tip data sets this flag, and only OnClickCancel clears it.
                VisitorRewardData.NeedCallBack = true;
                if (m_VisitorInfo.tipsType == PrideLor.Client.Common.VisitorTipsType.LoginSuc)
                {
                    // Clearing this after a login-success showing stops the same tip from being
                    // queued again.
                    VisitorRewardData.NeedShowTips = false;
                }
            }
            m_VistiorType = m_VisitorInfo.tipsType;
            ShowVisitorTips(m_VistiorType);            
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
  
    private void ShowVisitorTips(PrideLor.Client.Common.VisitorTipsType tipsType)
    {
        if (tipsType == PrideLor.Client.Common.VisitorTipsType.LoginSuc)
        {
            m_VistiorType = PrideLor.Client.Common.VisitorTipsType.LoginSuc;
            m_Titlelbl.text = SystemTips.GetTipsContent("VistiorTips_LoginTitle");
            m_TipsPartOne.text = SystemTips.GetTipsContent("VistiorTips_LoginTips");
            m_TipsPartTwo.text = SystemTips.GetTipsContent("VistiorTips_LoginPartTwo");

            // Login variant: the cancel button takes the close button's place, and the bind button
            // moves left to sit beside it.
            m_CloseBtn.SetActive(false);
            m_CancelBtn.SetActive(true);

            m_BindBtn.transform.localPosition = m_Posleft;
        }
          else if (tipsType == PrideLor.Client.Common.VisitorTipsType.Recharge)
        {
            m_VistiorType = PrideLor.Client.Common.VisitorTipsType.Recharge;
            m_Titlelbl.text = SystemTips.GetTipsContent("VistiorTips_RechargeTitle");
            m_TipsPartOne.text = SystemTips.GetTipsContent("VistiorTips_RechargeTips");
            m_TipsPartTwo.text = SystemTips.GetTipsContent("VistiorTips_RechargePartTwo");

            // Recharge variant: only the close button is shown next to bind, so bind is centred.
            m_CloseBtn.SetActive(true);
            m_CancelBtn.SetActive(false);

            m_BindBtn.transform.localPosition = m_PosCenter;
        }

        // Runs for every tip type. A type that is neither login nor recharge keeps the earlier
        // text and buttons but still refreshes the rewards.
        m_VisitorRewardList.InitItemList(VisitorRewardData.ItemList, VisitorRewardData.Money,VisitorRewardData.BindMCoin);
    }
      
    private void OnClickBindBtn()
    {
        // Sends the bind request only. Closing the window and clearing NeedCallBack are left to
        // the cancel path.
        PUserLogic.SendVisitorBindMessage();
    }

    private void OnClickCancel()
    {
        VisitorRewardData.NeedCallBack = false;
        UIMgr.HideUI(UIID);      
    }
}
