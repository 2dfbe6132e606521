/*
 * Drives the level-up page, which shows one viewed level at a time from
 * StaticData.StarShowDataMgr: level info, announcement rows, condition rows, a progress star and a
 * reward grid. The viewed level is compared with StarShowData's current and next model levels to
 * pick which level-up control to show. Arrow clicks step the viewed level within the data
 * manager's bounds and redraw through Show(). A level-up click sends a request, and the success
 * response opens the reward window, whose hide callback plays the level-up effect.
 * StarShowLevelUpCondition renders one condition row.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.StarShow;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Logic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;

/// <summary>
/// 条件项
/// </summary>
public class StarShowLevelUpCondition : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblTips;

    [SerializeField]
    private UILabel m_LblValue;

    [SerializeField]
    private GameObject m_GoFinish;

    [SerializeField]
    private UILabel[] m_AllLabels;

    //--------------方法--------------------
    public void Show(string tips, string value, bool isFinish)
    {
        // The row is activated first, so a row hidden by Hide comes back when it is reused.
        gameObject.SetActive(true);
        if (m_LblTips != null)
        {
            m_LblTips.text = tips;
        }
        if (m_LblValue != null)
        {
            m_LblValue.text = value;
        }
        if (m_GoFinish != null)
        {
            m_GoFinish.SetActive(isFinish);
        }
        if (m_AllLabels != null)
        {
            UILabel label = null;
            for (int i = 0; i < m_AllLabels.Length; i++)
            {
                label = m_AllLabels[i];
                if (label != null)
                {
                    // Finished rows draw every label at full alpha and unfinished ones at half, so
                    // a row reading 3/5 is dimmed to 0.5.
                    label.alpha = isFinish ? 1f : 0.5f;
                }
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

public class StarShowLevelUpCtrl : NetMonoBehaviour
{
    [SerializeField]
    private GameObject m_GoRewardPrefab;

    [SerializeField]
    private GameObject m_BtnLeft;

    [SerializeField]
    private GameObject m_BtnRight;

    [SerializeField]
    private GameObject m_GoLevelUp;

    [SerializeField]
    private GameObject m_GoFirstLevel;

    [SerializeField]
    private UIImageButton m_BtnLevelUp;

    [SerializeField]
    private StarShowLevelUpCondition[] m_ConditionArr;

    [SerializeField]
    private UILabel m_LblLevel;

    [SerializeField]
    private UILabel m_LblHonour;

    [SerializeField]
    private UILabel m_LblPose;

    [SerializeField]
    private StarShowLevelUpAnnInfo[] m_LevelUpAnnInfoArr;

    //----------------等级进度-------------------
    [SerializeField]
    private UISprite m_Star;

    //----------------特权-----------------
    [SerializeField]
    private Transform m_TransPrivilegeRoot;

    //--------------------奖励-------------------------
    [SerializeField]
    private UIDraggablePanel m_RewardPanel;

    [SerializeField]
    private UISimpleGrid m_RewardGrid;

    [SerializeField]
    private GlobAniEffectCtrl m_AniLevelUpEffect;

    [SerializeField]
    private GameObject m_GoConditionArea;

    [SerializeField]
    private Transform m_TransLevel;

    [SerializeField]
    private Transform m_PosFirstLevel;

    [SerializeField]
    private Transform m_PosOtherLevel;

    [SerializeField]
    private UILabel m_LblNoneReward;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
    /// <summary>
    /// The level being viewed, which can differ from StarShowData.CurModelLevel; every refresh
    /// reads it.
    /// </summary>
    private byte m_ShowLevel;
    
    /// <summary>
    /// Every UIWidget under m_TransPrivilegeRoot, inactive ones included, dimmed together when the
    /// viewed level is not yet reached.
    /// </summary>
    private UIWidget[] m_PrivilegeWidgetArr;
    //-----------------方法定义--------------------
    void Start()
    {
        // The array is also built lazily in Show() in case Show runs before Start.
        BuildPrivilegeWidgetArr();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes, OnModelUpgradeRes);
    }

    private void OnModelUpgradeRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_LevelUpRes res = Msg as GameMsg_S2C_StarShow_LevelUpRes;
        // Only a successful result is handled; any other message or result leaves the page
        // unchanged.
        if (res != null && res.m_nResult == StarShowLevelUpRes.Success)
        {
            RewardWndParam rewardParam = new RewardWndParam();
            rewardParam.m_type = RewardWndType.StarShowLevelUpSuc;
            // The reward comes from the level the server reports, picked by the main player's sex
            // type; with no info or reward, the window is still opened without reward data set.
            CStarShowLevelUpInfo info = StaticData.StarShowDataMgr.GetLevelUpInfoByLevel(res.m_nCurLevel);
            if (info != null)
            {
                CRewardInfo rewardInfo = info.GetReward(CommonLogic.GetMainPlayerSexType());
                if (rewardInfo != null)
                {
                    rewardParam.SetReward(rewardInfo.m_ListRewardItems);
                    rewardParam.AddMoney(Money_Type.MBbind, (uint)rewardInfo.m_nBindMoney);
                    rewardParam.AddMoney(Money_Type.GoldCoin, (uint)rewardInfo.m_nMoney);
                }
            }
            // The level-up effect is given to the reward window as its hide callback rather than
            // played now.
            rewardParam.m_OnHideReward = ShowLevelUpEffect;
            UIMgr.ShowUISync(UIFlag.ui_reward, rewardParam);

            // Hides the level-up button so the level or first-level marker shows instead;
            // m_ShowLevel is not changed here.
            RefreshLevelUpButton(false);
        }
    }

    public void Show(byte level)
    {
        // The level is stored before the refresh reads it, and the level-up effect is hidden each
        // time the page opens.
        m_ShowLevel = level;
        gameObject.SetActive(true);
        Show();

        if (m_AniLevelUpEffect != null)
        {
            m_AniLevelUpEffect.HideEffect();
        }
    }

    public void Show()
    {
        if (m_PrivilegeWidgetArr == null)
        {
            BuildPrivilegeWidgetArr();
        }
        //特权
        if (m_PrivilegeWidgetArr != null)
        {
            // Privileges of a level above the current model level are dimmed to half alpha, and
            // the same flag makes the level-up button the visible control.
            bool isNotActive = m_ShowLevel > StarShowData.CurModelLevel;
            float alpha = isNotActive ? 0.5f : 1f;
            UIWidget widget = null;
            for (int i = 0; i < m_PrivilegeWidgetArr.Length; i++)
            {
                widget = m_PrivilegeWidgetArr[i];
                if (widget != null)
                {
                    widget.alpha = alpha;
                }
            }
            RefreshLevelUpButton(isNotActive);
        }
        CStarShowDataMgr dataMgr = StaticData.StarShowDataMgr;

        if (dataMgr != null)
        {
            if (m_BtnLeft != null)
            {
                // Arrows appear only where a step is possible, so at MinLevel the left arrow is
                // hidden; OnClickPrev and OnClickNext keep the same bounds.
                m_BtnLeft.SetActive(m_ShowLevel > dataMgr.MinLevel);
            }
            if (m_BtnRight != null)
            {
                m_BtnRight.SetActive(m_ShowLevel < dataMgr.MaxLevel);
            }

            RefreshLevelInfo(dataMgr.GetLevelInfoByLevel(m_ShowLevel));
            // Levels 1 and 0 have no level-up step, so the condition area is hidden and progress
            // is drawn full.
            if (m_ShowLevel > 1)
            {
                RefreshLevelUpInfo(dataMgr.GetLevelUpInfoByLevel(m_ShowLevel));
            }
            else
            {
                RefreshLevelUpInfo(null);
            }
        }
    }

    /// <summary>
    /// Exactly one of three objects is shown: the button when canLevelUp is true, otherwise
    /// m_GoLevelUp for levels above 1 or m_GoFirstLevel for level 1 and below. Whether the button
    /// is enabled is set separately in RefreshProgress.
    /// </summary>
    private void RefreshLevelUpButton(bool canLevelUp)
    {
        if (m_BtnLevelUp != null)
        {
            m_BtnLevelUp.gameObject.SetActive(canLevelUp);
        }

        if (m_GoLevelUp != null)
        {
            m_GoLevelUp.SetActive(m_ShowLevel > 1 && !canLevelUp);
        }

        if (m_GoFirstLevel != null)
        {
            m_GoFirstLevel.SetActive(m_ShowLevel < 2 && !canLevelUp);
        }
    }

    private void RefreshLevelInfo(CStarShowLevelInfo info)
    {
        // A null info leaves every level label and announcement row as it was.
        if (info != null)
        {
            m_LblLevel.text = info.Level.ToString();

            // The level label is moved to one of two anchors, one for level 1 and one for higher
            // levels.
            if (info.Level > 1)
            {
                if (m_PosOtherLevel != null)
                {
                    CommonFunc.SetTransOffset(m_TransLevel, m_PosOtherLevel.parent, m_PosOtherLevel.localPosition);
                }
            }
            else
            {
                if (m_PosFirstLevel != null)
                {
                    CommonFunc.SetTransOffset(m_TransLevel, m_PosFirstLevel.parent, m_PosFirstLevel.localPosition);
                }
            }

            if (m_LblHonour != null)
            {
                m_LblHonour.text = info.Honour;
            }

            if (m_LblPose != null)
            {
                // The pose count is followed by a unit text taken from the tips table.
                m_LblPose.text = info.UnLockPose + SystemTips.GetTipsContent("ItemBag_Unit");
            }

            if (m_LevelUpAnnInfoArr != null)
            {
                CStarShowLevelAnnInfo annInfo = null;
                StarShowLevelUpAnnInfo annRow = null;
                for (int i = 0; i < m_LevelUpAnnInfoArr.Length; i++)
                {
                    annRow = m_LevelUpAnnInfoArr[i];
                    if (annRow == null)
                    {
                        continue;
                    }
                    // Each serialized row is matched to data by its own AnnType; rows with no data
                    // for this level keep what they showed before.
                    annInfo = info.GetAnnInfo(annRow.AnnType);
                    if (annInfo == null)
                    {
                        continue;
                    }
                    annRow.Show(annInfo);
                }
            }
        }
    }

    private void RefreshLevelUpInfo(CStarShowLevelUpInfo levelUpInfo)
    {
        if (levelUpInfo != null)
        {
            // RefreshCondition ends by calling RefreshProgress, which sets the level-up button's
            // enabled state from the finished fraction.
            ShowCondition(true);
            RefreshCondition(levelUpInfo.ConditionList);
            RefreshReward(levelUpInfo.GetReward(CommonLogic.GetMainPlayerSexType()));
        }
        else
        {
            ShowCondition(false);
            RefreshReward(null);
            // With no level-up data the star is filled as if every condition were met.
            RefreshProgress(1, 1);
        }
    }

    private void ShowCondition(bool isShow)
    {
        if (m_GoConditionArea != null)
        {
            m_GoConditionArea.SetActive(isShow);
        }
    }

    /// <summary>
    /// Walks the UI slots, not the list: slot i shows condition i, or hides when the list is
    /// shorter. Conditions past the last slot still count in conditionCount but never in
    /// finishCount.
    /// </summary>
    private void RefreshCondition(List<StarShowConditionInfo> conditionList)
    {
        int finishCount = 0;
        int conditionCount = 0;

        if (conditionList != null)
        {
            conditionCount = conditionList.Count;
        }

        if (m_ConditionArr != null)
        {
            StarShowLevelUpCondition condition = null;
            StarShowConditionInfo info = null;
            int value = 0;
            uint nowVal = 0;
            bool isFinish = false;
            for (int i = 0; i < m_ConditionArr.Length; i++)
            {
                condition = m_ConditionArr[i];
                if (condition != null)
                {
                    info = null;
                    if (i < conditionCount)
                    {
                        info = conditionList[i];
                    }

                    if (info != null)
                    {
                        value = info.Value;
                        nowVal = StarShowData.GetValueByCondition(info.ConditionType, info.Level);
                        // nowVal is uint and value is int, so C# compares them as long; for
                        // example nowVal 3 against value 5 is unfinished and the row shows 3/5.
                        isFinish = nowVal >= value;
                        if (isFinish)
                        {
                            finishCount++;
                        }
                        // The tip key is built by appending the condition type and level to a
                        // fixed prefix.
                        condition.Show(SystemTips.GetTipsContent("StarShow_Condition_" + info.ConditionType + info.Level), nowVal + "/" + value, isFinish);
                    }
                    else
                    {
                        condition.Hide();
                    }
                }
            }
        }

        //刷新进度
        RefreshProgress(finishCount, conditionCount);
    }

    /// <summary>
    /// rate is finish over all as a float (the 1f keeps 2/3 from becoming integer 0), so 2 of 3
    /// fills the star to about 0.67, and all of 0 leaves rate at 1. The button is enabled only when
    /// the viewed level is StarShowData.ModelUpLevel and every counted condition is done.
    /// </summary>
    private void RefreshProgress(int finish, int all)
    {
        float rate = 1f;
        if (all > 0)
        {
            rate = 1f * finish / all;
        }
        if (m_Star != null)
        {
            m_Star.fillAmount = rate;
        }

        m_BtnLevelUp.isEnabled = m_ShowLevel == StarShowData.ModelUpLevel && rate >= 1f;
    }

    private void RefreshReward(CRewardInfo rewardInfo)
    {
        if (rewardInfo != null)
        {
            ShowNoneRewardTips(false);
            if (m_ItemCache == null)
            {
                // The cache is created on the first non-null reward and reset on later calls
                // before items are occupied again.
                m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoRewardPrefab, m_RewardGrid, Vector3.zero, m_RewardPanel);
            }
            else
            {
                m_ItemCache.ResetCache();
            }

            List<CItemReward> rewards = rewardInfo.m_ListRewardItems;
            CItemReward reward = null;
            GlobUI_GoodsItem item = null;
            if (rewards != null)
            {

                for (int i = 0; i < rewards.Count; i++)
                {
                    reward = rewards[i];
                    if (reward != null)
                    {
                        item = m_ItemCache.OccupyItem();
                        if (item != null)
                        {
                            item.InitGlobItem(reward.ItemId,reward.Count,reward.Matune);
                        }
                    }
                }
            }

            // Money slots follow the items, bind money first and then gold, each only when above
            // zero.
            if (rewardInfo.m_nBindMoney > 0)
            {
                item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitMbindcoin(rewardInfo.m_nBindMoney);
                }
            }

            if (rewardInfo.m_nMoney > 0)
            {
                item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitMoney(rewardInfo.m_nMoney);
                }
            }

            if (m_RewardPanel != null)
            {
                // The scroll position is reset after the grid is filled.
                m_RewardPanel.ResetPosition();
            }
        }
        else
        {
            // No reward shows the empty tip and resets any cached items; a cache never created
            // stays null.
            ShowNoneRewardTips(true);
            if (m_ItemCache != null)
            {
                m_ItemCache.ResetCache();
            }
        }
    }

    private void ShowNoneRewardTips(bool isShow)
    {
        if (m_LblNoneReward != null)
        {
            m_LblNoneReward.gameObject.SetActive(isShow);
        }
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    private void BuildPrivilegeWidgetArr()
    {
        if (m_TransPrivilegeRoot != null)
        {
            // The true argument includes inactive children.
            m_PrivilegeWidgetArr = m_TransPrivilegeRoot.GetComponentsInChildren<UIWidget>(true);
        }
    }

    private void ShowLevelUpEffect()
    {
        if (m_AniLevelUpEffect != null)
        {
            m_AniLevelUpEffect.ShowEffect();
        }
    }

    //---------------按键事件---------------
    private void OnClickPrev()
    {
        CStarShowDataMgr dataMgr = StaticData.StarShowDataMgr;
        // The bounds check keeps the byte level from stepping past MinLevel or MaxLevel before the
        // redraw.
        if (dataMgr != null && m_ShowLevel > dataMgr.MinLevel)
        {
            m_ShowLevel--;
            Show();
        }
    }

    private void OnClickNext()
    {
        CStarShowDataMgr dataMgr = StaticData.StarShowDataMgr;
        if (dataMgr != null && m_ShowLevel < dataMgr.MaxLevel)
        {
            m_ShowLevel++;
            Show();
        }
    }

    private void OnClickLevelUp()
    {
        // The request is sent only for the next model level and only if it is above the current
        // one; condition completion shows only in the button's enabled state.
        if (m_ShowLevel == StarShowData.ModelUpLevel && m_ShowLevel > StarShowData.CurModelLevel)
        {
            StarShowMsgSender.SendLevelUpMsg(m_ShowLevel);
        }
    }

    private void OnClickBack()
    {
        Hide();
    }

    //-----------------内部类--------------------
    [System.Serializable]
    private class StarShowLevelUpAnnInfo
    {
        /// <summary>
        /// A serializable row set in the inspector; m_AnnType selects which announcement data of a
        /// level it displays.
        /// </summary>
        [SerializeField]
        private StarShowAnnType m_AnnType;

        [SerializeField]
        private StarSpriteHelp m_AnnStar;

        [SerializeField]
        private UILabel m_LblGetRate;

        //------------属性---------------
        public StarShowAnnType AnnType
        {
            get { return m_AnnType; }
        }

        //---------------方法-----------------
        public void Show(CStarShowLevelAnnInfo info)
        {
            if (info != null)
            {
                if (m_AnnStar != null)
                {
                    m_AnnStar.SetStars(info.AnnLevel);
                }
                if (m_LblGetRate != null)
                {
                    // The rare rate is shown as a number followed by the percent sign text from
                    // the tips table.
                    m_LblGetRate.text = info.RareRate+SystemTips.GetTipsContent("All_PercentSign");
                }
            }
        }
    }
}
