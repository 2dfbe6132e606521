/*
 * Window that shows the reward for the level just reached, filling its labels from system tips and
 * its reward list from the LevUpRewardParam passed in as window data. On confirm, it either opens
 * the reward window with the next level's rewards or closes itself when no next level is set.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Logic.Reward;


public class RewardUI_ControlForLevUp : UIWnd
{
    [SerializeField]
    private UILabel m_Title = null;

    [SerializeField]
    private UILabel m_Content = null;

    [SerializeField]
    private UILabel m_Remind = null;

    [SerializeField]
    private RewardUI_RewardList m_RewardList = null;

    private LevUpRewardParam m_RewardParam = null;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // The cast throws if ExData is not a LevUpRewardParam. The labels are filled before
            // base.OnShowWnd runs.
            m_RewardParam = (LevUpRewardParam)wndData.ExData;
            InitInfo();
        }
        base.OnShowWnd(wndData);
    }

    private void InitInfo()
    {
        // The level number is passed as the second format argument; the first is left null.
        string[] args = new string[] { null, m_RewardParam.m_ThisLev.ToString() };
        m_Title.text    = SystemTips.GetTipsContent("Reward_LevelUp");
        m_Content.text  = SystemTips.GetTipsContent("Reward_ThisLevelReward", args);
        m_Remind.text   = SystemTips.GetTipsContent("Reward_Remind");

        InitRewardItemList(m_RewardParam.m_ThisLevReward, m_RewardParam.m_ThisLevMoney, m_RewardParam.m_ThisLevBindMCoin);
    }

    private void InitRewardItemList(System.Collections.Generic.List<RewardItemElem> rewardList, int money, int bindMCoin)
    {
        m_RewardList.InitItemList(rewardList, money, bindMCoin);
    }

    private void OnClickConfirmBtn()
    {
        // A next level of 0 or less means there is nothing further to show.
        if (m_RewardParam.m_NextLev > 0)
        {
            RewardWndParam param        = new RewardWndParam();
            param.m_type                = RewardWndType.LevelUp;
            param.m_str                 = m_RewardParam.m_NextLev.ToString();
            
            param.SetReward(m_RewardParam.m_NextLevReward);
            
            // Both money amounts are cast from int to uint for AddMoney.
            param.AddMoney(Money_Type.GoldCoin, (uint)m_RewardParam.m_NextLevMoney);
            param.AddMoney(Money_Type.MBbind, (uint)m_RewardParam.m_NextLevBindMCoin);

            UIMgr.ShowUISync(UIFlag.ui_reward, param, UIID);
        }
        else
        {
            UIMgr.HideUI(UIID);
        }
    }
}
