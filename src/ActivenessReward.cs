/*
 * Drives one activeness reward box, daily or weekly, whose state comes from comparing the reward's
 * threshold with the current day or week activeness held in ActivenessData. UpdateView reloads
 * RewardInfo from ActivenessData by index, then redraws the label, box sprite and claim animation,
 * and for daily boxes the backgrounds. Clicking shows the reward details while locked, or sends a
 * claim request while claimable. While enabled, the box listens for the ranking reward view
 * closing and redraws itself if it was the box last clicked and is now received.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using UnityEngine;

public class ActivenessReward : MonoBehaviour {

    [SerializeField]
    UILabel m_Label;

    [SerializeField]
    UIImageButton m_RewardBoxButton;

    [SerializeField]
    GameObject m_CanReceiveAnimObj;


    [SerializeField]
    GameObject m_ProgressBG;

    [SerializeField]
    GameObject m_FinishIconBg;

    /// <summary>
    /// Must be set while the object is enabled, since OnShowRewardView reads it without a null
    /// check.
    /// </summary>
    public ActivenessUI_Controller ActivenessViewCtrl { get; set; }

    public ActivenessRewardInfo RewardInfo { get; set; }

    /// <summary>
    /// Derives the state from the threshold and the received flag. With MinActiveness 60, a current
    /// activeness of 40 gives Locked, 75 gives UnlockedNotReceived, and 75 with Recived set gives
    /// UnlockedReceived. A missing RewardInfo also reads as Locked.
    /// </summary>
    ERewardStatus RewardStatus() {
        if (RewardInfo != null) {
            int nCurActiveness = 0;

            if (RewardInfo.IsWeekReward) {
                nCurActiveness = ActivenessData.WeekActiveness;
            } else {
                nCurActiveness = ActivenessData.DayActiveness;
            }

            if (RewardInfo.MinActiveness > nCurActiveness) {
                return ERewardStatus.Locked;
            } else if (RewardInfo.MinActiveness <= nCurActiveness && !RewardInfo.Recived) {
                return ERewardStatus.UnlockedNotReceived;
            } else if (RewardInfo.MinActiveness <= nCurActiveness && RewardInfo.Recived) {
                return ERewardStatus.UnlockedReceived;
            } else {
                return ERewardStatus.Locked;
            }
        }

        return ERewardStatus.Locked;
    }

    /// <summary>
    /// RewardInfo must already hold an index and week flag, because the fresh copy is looked up by
    /// those. If the data holds no entry at that index, the current object is kept as is.
    /// </summary>
    public void UpdateView() {
        if (RewardInfo != null) {

            // The week branch redraws the status text and sprite but not the progress backgrounds.
            // It expects m_Label to be assigned, since it skips the check the daily branch makes.
            if (RewardInfo.IsWeekReward) {
                if (ActivenessData.HasWeekRewardItem(RewardInfo.Index)) {
                    RewardInfo = ActivenessData.GetWeekRewardByIndex(RewardInfo.Index);
                }
                RefreshWeekRewardLabel();
                ResetRewardBoxSprite();
            } else {
                if (ActivenessData.HasRewardItem(RewardInfo.Index)) {
                    RewardInfo = ActivenessData.GetRewardByIndex(RewardInfo.Index);
                }

                if (m_Label != null && m_RewardBoxButton != null) {
                    ResetRewardLabel();
                    ResetRewardBoxSprite();
                    ResetProgressBG();
                }
                else {
                    Debug.LogError("ActivenessReward update view error !");
                }
            }

        } else {
            Debug.LogError("ActivenessReward don't has reward!");
        }
    }

    public void OnClickBtn() {
        if (RewardInfo != null && ActivenessViewCtrl != null) {
             
            //把当前点击的奖励索引发给每周活跃界面，方便在关闭奖励详情后对图标状态进行刷新
            ActivenessViewCtrl.CurrentSelectedRewardIndex = RewardInfo.Index;

            // Only two states act: a locked box opens the detail window and a claimable box asks
            // the server for the reward. An already received box does nothing.
            switch (RewardStatus()) {
                case ERewardStatus.Locked:
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.ActivenessRewardDetail;
                param.m_str = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");
                param.SetReward(RewardInfo.RewardElemList);
                param.AddMoney(Money_Type.GoldCoin, RewardInfo.Money);
                param.AddMoney(Money_Type.MBbind, RewardInfo.BindMCoin);
                // The detail window receives the unlock threshold as text through the reserved
                // data field.
                param.m_ReservedData = RewardInfo.MinActiveness.ToString();
                UIMgr.ShowUISync(UIFlag.ui_reward, param);
                break;

                case ERewardStatus.UnlockedNotReceived:
                NetworkMgr.SendMsg(new GameMsg_C2S_GetActivenessReward {
                    Index = RewardInfo.Index,
                    IsWeekReward = RewardInfo.IsWeekReward
                });
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_GET_ACTIVENESS_REWARD);
                break;
            }
        }

    }

    public void DestroySelf() {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps hidden or destroyed boxes from
    /// reacting to the broadcast.
    /// </summary>
    void OnEnable() {
        Messenger<bool>.AddListener("ShowRewardViewInRanking", OnShowRewardView);
    }

    void OnDisable() {
        Messenger<bool>.RemoveListener("ShowRewardViewInRanking", OnShowRewardView);
    }

    void ResetRewardLabel() {
        if (RewardInfo != null) {
            m_Label.text = RewardInfo.MinActiveness.ToString();
        }
    }

    /// <summary>
    /// Week boxes show a status text instead of the bare threshold; while locked, the threshold is
    /// passed into the not-complete text.
    /// </summary>
    void RefreshWeekRewardLabel() {
        if (RewardInfo != null && RewardInfo.IsWeekReward) {
            if (RewardStatus() == ERewardStatus.UnlockedReceived) {
                m_Label.text = SystemTips.GetTipsContent("Activeness_HasReceive");
            }
            else if (RewardStatus() == ERewardStatus.Locked) {
                m_Label.text = SystemTips.GetTipsContent("Activeness_NotComplete", RewardInfo.MinActiveness.ToString());
            }
            else if (RewardStatus() == ERewardStatus.UnlockedNotReceived) {
                m_Label.text = SystemTips.GetTipsContent("Activeness_CanReceive");
            }
        }
    }

    void ResetRewardBoxSprite() {
        if (m_RewardBoxButton != null) {

            if (RewardInfo != null) {
                string sSprite = null;

                if (!RewardInfo.m_IsWeekReward) {
                    // Sprite names are one-based: a daily box at Index 0 uses hy_gift1 and a week
                    // box at Index 2 uses hy_weekgift3. A received box gets a _0 suffix, for
                    // example hy_gift1_0.
                    sSprite = "hy_gift" + (RewardInfo.Index + 1);
                } else {
                    sSprite = "hy_weekgift" + (RewardInfo.Index + 1);
                }

                if (RewardStatus() == ERewardStatus.UnlockedReceived) {
                    sSprite += "_0";
                }

                // All four button states share one sprite so the box looks the same when hovered,
                // pressed or disabled.
                m_RewardBoxButton.normalSprite = sSprite;
                m_RewardBoxButton.hoverSprite = sSprite;
                m_RewardBoxButton.pressedSprite = sSprite;
                m_RewardBoxButton.disabledSprite = sSprite;
                m_RewardBoxButton.target.spriteName = sSprite;
                
            }

            // A received box is disabled, and the claim animation shows only while the reward is
            // claimable; m_CanReceiveAnimObj is used without a null check.
            m_RewardBoxButton.isEnabled = !(RewardStatus() == ERewardStatus.UnlockedReceived);
            m_CanReceiveAnimObj.SetActive(RewardStatus() == ERewardStatus.UnlockedNotReceived);
        }
        else {
            Debug.LogError("RewardBoxButton cannot be null !");
        }
    }


    /// <summary>
    /// 进度条的背景和未完成活跃度界面的背景图
    /// </summary>
    void ResetProgressBG() {
        // Both backgrounds show once the threshold is reached, whether or not the reward was
        // claimed.
        if (m_RewardBoxButton != null) {
            if (m_ProgressBG != null) {
                if (RewardStatus() == ERewardStatus.Locked) {
                    m_ProgressBG.SetActive(false);
                }
                else {
                    m_ProgressBG.SetActive(true);
                }
            }

            if (m_FinishIconBg != null) {
                if (RewardStatus() == ERewardStatus.Locked) {
                    m_FinishIconBg.SetActive(false);
                }
                else {
                    m_FinishIconBg.SetActive(true);
                }
            }

        }
        else {
            Debug.LogError("RewardBoxButton cannot be null !");
        }
    }

    /// <summary>
    /// A false argument means the ranking reward view was hidden. Only the box last clicked
    /// redraws, and only once its reward is received, so it switches to its received look after the
    /// view closes.
    /// </summary>
    void OnShowRewardView(bool showOrNot) {
        if (!showOrNot &&
            ActivenessViewCtrl.CurrentSelectedRewardIndex == RewardInfo.Index &&
            RewardStatus() == ERewardStatus.UnlockedReceived) {
                UpdateView();
        }
    }



}
