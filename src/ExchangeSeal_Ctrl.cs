/*
 * A window for the seal exchange activity. Each time it is shown, it copies the title, the
 * content, a reminder tip and the reward list from AllActivityData.m_ExchangeSealInfo into its
 * labels and reward list. The close button broadcasts NewGuide_ShowGuideArrow without requiring a
 * listener and hides the window by its UIID.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;

/// <summary>
/// 更换徽章活动
/// </summary>
public class ExchangeSeal_Ctrl : UIWnd
{
    [SerializeField]
    private UILabel m_Title = null;

    [SerializeField]
    private UILabel m_Content = null;
    /// <summary>
    /// 提醒
    /// </summary>
    [SerializeField]
    private UILabel m_Remind = null;
    /// <summary>
    /// 组件：奖励列表
    /// </summary>
    [SerializeField]
    private RewardUI_RewardList m_RewardList = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_exchangeseal; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        InitInfo();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    #region 初始化
    ///初始化数据
    void InitInfo()
    {
        ExchangeSealInfo info = AllActivityData.m_ExchangeSealInfo;

        // The labels are filled only while rewards are present, and the info is cleared
        // afterwards. A later showing with no new data therefore leaves the labels as they were.
        if (info.mListRewardElem.Count > 0)
        {
            m_Title.text = info.mTitle;
            m_Content.text = info.mContent;
            m_Remind.text = SystemTips.GetTipsContent("ExchangeSeal_Rewind");
            // A copy of the rewards is passed, and it is made before ClearData runs on the info.
            InitRewardItemList(new List<RewardItemElem>(info.mListRewardElem));

            info.ClearData();
        }
    }
    ///初始化奖励列表
    private void InitRewardItemList(List<RewardItemElem> itemList)
    {
        m_RewardList.InitItemList(itemList, eAttachmentPosType.eAttPos_Centre);
    } 
    #endregion

    #region 响应事件
    // <summary>
    /// 关闭界面
    /// </summary>
    void OnClickCloseBtn()
    {
        Messenger.Broadcast("NewGuide_ShowGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);
        UIMgr.HideUI(UIID);
    } 
    #endregion
}
