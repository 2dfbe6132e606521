/*
 * Drives the activeness panel. It fills labels with the day and week activeness values, builds one
 * reward control for each daily reward threshold, and binds the fixed week reward controls. It
 * also sizes a progress bar against those thresholds. InitActivenessUI builds everything, and
 * ClearActiveness must run before building again because daily controls are keyed by reward index.
 * Start registers two network handlers: the data reply refreshes labels, bar and every reward
 * control, and the reward reply refreshes the claimed control and opens the reward window.
 * ActivenessData is read again on every refresh.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

public class ActivenessUI_Controller : NetMonoBehaviour
{
    #region Serialized Member Fields

    [SerializeField]
    private UIDraggablePanel m_ActivenessPanel;
    [SerializeField]
    private GameObject m_LsitParents;
    [SerializeField]
    private GameObject m_ListItemObj;
    [SerializeField]
    private GameObject m_CurScoreObj;

    [SerializeField]
    private UILabel m_CurScoreLabel;
    [SerializeField]
    private ActivenessReward[] m_WeekRewardItems;
    [SerializeField]
    private UILabel m_WeekActiveness;
    [SerializeField]
    private UILabel m_DailyActiveness;

    [SerializeField]
    private UISprite m_ProgressSprite;
    [SerializeField]
    private UISprite m_ProgressBg;

    [SerializeField]
    private Vector3 m_InitialPos = Vector3.zero;

    #endregion

    #region Private Member Fields

    /// <summary>
    /// Bar length per activeness point. It is used both for the bar width and for placing each
    /// reward control, so a control sits where the bar reaches its threshold.
    /// </summary>
    private float m_EveryLangth = 4f;
    /// <summary>
    /// Daily reward controls keyed by reward index. Dictionary.Add throws on a repeated index, so
    /// the list can only be rebuilt after ClearActiveness has emptied it.
    /// </summary>
    private Dictionary<ushort, ActivenessReward> m_RewardCtrlsDic = new Dictionary<ushort, ActivenessReward>();
    /// <summary>
    /// Thresholds of the built daily rewards. SetProgress reads them to hide the score marker when
    /// the score lands exactly on one.
    /// </summary>
    private List<uint> m_MinActivenessList = new List<uint>();

    #endregion

    #region Public Properties

    public ushort CurrentSelectedRewardIndex { get; set; }

    #endregion

    public void Awake()
    {
        CurrentSelectedRewardIndex = 0;
    }

    // Use this for initialization
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessDataRes, new NetMsgProcessor(UpdateActivenessData));
        // The data reply refreshes the whole panel; the reward reply refreshes one control and
        // shows what was claimed.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessRewardRes, new NetMsgProcessor(GetRewardRes));
    }

    #region Public Methods

    public void InitActivenessUI()
    {
        UpdateActivenessValue();
        // Week and daily controls are bound before the bar is drawn, since SetProgress runs at the
        // end of InitRewardsViewList and needs the thresholds collected there.
        InitWeekRewardViewList();
        InitRewardsViewList();
    }

    #endregion

    #region Private Methods

    private void UpdateActivenessValue()
    {
        if (m_DailyActiveness != null)
            m_DailyActiveness.text = ActivenessData.DayActiveness.ToString();

        if (m_WeekActiveness != null)
            m_WeekActiveness.text = ActivenessData.WeekActiveness.ToString();

        // The marker that rides on the bar shows the same daily value as the daily label.
        if (m_CurScoreLabel != null)
            m_CurScoreLabel.text = ActivenessData.DayActiveness.ToString();
    }

    /// <summary>
    /// Bar length is score times m_EveryLangth, with a minimum of 1 so an empty bar still shows,
    /// capped at the background width. For example, a score of 25 gives 100. With a last threshold
    /// of 100 the background is 4 × 120 = 480, so there is no cap, and the marker moves to
    /// m_InitialPos.x + 100.
    /// </summary>
    private void SetProgress()
    {
        if (m_ProgressSprite != null && m_CurScoreObj != null)
        {
            int curScore = ActivenessData.DayActiveness;//当前活跃度
            float scale = 0f;

            if (curScore == 0)
            {
                scale = 1f;
            }
            else
            {
                scale = curScore * m_EveryLangth;
            }
            if (scale > m_ProgressBg.transform.localScale.x)
                scale = m_ProgressBg.transform.localScale.x;

            Vector3 sScale = m_ProgressSprite.transform.localScale;
            m_ProgressSprite.transform.localScale = new Vector3(scale, sScale.y, sScale.z);

            float nPosX = m_InitialPos.x + scale;

            m_CurScoreObj.transform.localPosition = new Vector3(nPosX, m_CurScoreObj.transform.localPosition.y, m_CurScoreObj.transform.localPosition.z);


            // At a threshold a reward control already stands on that spot, so the marker is hidden
            // there and shown everywhere else.
            if (m_MinActivenessList.Contains(ActivenessData.DayActiveness))
            {
                m_CurScoreObj.SetActive(false);
            }
            else
            {
                m_CurScoreObj.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Each reward gets a copy of the template, named RewardItem1, RewardItem2 and so on, placed
    /// down the parent by its threshold. For example, threshold 30 lands at y = −120 with the
    /// default length.
    /// </summary>
    private void InitRewardsViewList()
    {
        if (m_ListItemObj != null && m_LsitParents != null)
        {
            List<ActivenessRewardInfo> rewardList = ActivenessData.GetActivenessRewardsList();

            for (int i = 0; i < rewardList.Count; i++)
            {
                ActivenessRewardInfo info = rewardList[i];

                if (info != null)
                {
                    // The threshold is recorded even if the copy later turns out to lack an
                    // ActivenessReward and is destroyed.
                    m_MinActivenessList.Add(info.MinActiveness);

                    GameObject itemObj = (GameObject)Instantiate(m_ListItemObj);

                    if (itemObj != null)
                    {
                        itemObj.name = "RewardItem" + (i + 1);
                        itemObj.transform.parent = m_LsitParents.transform;
                        itemObj.SetActive(true);

                        //设置每个奖励控件的位置
                        itemObj.transform.localPosition = new Vector3(0, -(m_EveryLangth * info.MinActiveness), 0);
                        // Reparenting through transform.parent keeps the world scale, so the
                        // template's local scale is set again here.
                        itemObj.transform.localScale = m_ListItemObj.transform.localScale;


                        ActivenessReward actReward = itemObj.GetComponent<ActivenessReward>();

                        if (actReward != null)
                        {
                            actReward.RewardInfo = info;
                            actReward.ActivenessViewCtrl = this;
                            actReward.UpdateView();

                            GlobalFunc.SetFont(actReward.gameObject);

                            // Add throws if two rewards share the same Index.
                            m_RewardCtrlsDic.Add(info.Index, actReward);
                        }
                        else
                        {
                            // A copy without an ActivenessReward cannot be driven, so it is
                            // removed.
                            Destroy(itemObj);
                        }
                    }


                    // The background is sized from the last reward in the list: its threshold plus
                    // 20 points of room, times m_EveryLangth. For example, threshold 100 gives
                    // 480. The list order therefore decides which reward counts as last.
                    if (i == (rewardList.Count - 1))
                    {
                        Vector3 scale = m_ProgressBg.transform.localScale;
                        m_ProgressBg.transform.localScale = new Vector3(m_EveryLangth * (info.MinActiveness + 20), scale.y, scale.z);
                    }
                }
            }

            SetProgress();
        }
        else
        {
            Debug.LogError("ActivenessUI InitRewardsViewList Null Error !");
        }
    }

    /// <summary>
    /// Week rewards bind by position: control i gets list entry i. The list must therefore hold at
    /// least as many entries as m_WeekRewardItems.
    /// </summary>
    private void InitWeekRewardViewList()
    {
        List<ActivenessRewardInfo> rewardList = ActivenessData.GetWeekRewardList();

        if (rewardList != null)
        {
            for (int i = 0; i < m_WeekRewardItems.Length; i++)
            {
                m_WeekRewardItems[i].RewardInfo = rewardList[i];
                m_WeekRewardItems[i].ActivenessViewCtrl = this;
                m_WeekRewardItems[i].UpdateView();
            }
        }
    }

    //销毁所有奖励
    public void ClearActiveness()
    {
        // The keys are copied so the loop walks an array rather than the dictionary. Both
        // collections are then emptied so the next InitActivenessUI can add the same indexes
        // again.
        ushort[] keys = new List<ushort>(m_RewardCtrlsDic.Keys).ToArray();
        for (int i = keys.Length - 1; i >= 0; i--)
        {
            m_RewardCtrlsDic[keys[i]].DestroySelf();
        }
        m_RewardCtrlsDic.Clear();
        m_MinActivenessList.Clear();
    }

    #endregion

    #region Net Event Handle

    /// <summary>
    /// The message body is ignored. ActivenessData is re-read for the labels, the bar and every
    /// daily and week control.
    /// </summary>
    private void UpdateActivenessData(GameMsgBase msgBase)
    {
        UpdateActivenessValue();
        SetProgress();

        foreach (ushort key in m_RewardCtrlsDic.Keys)
        {
            ActivenessReward reward = m_RewardCtrlsDic[key];
            //重新刷新可奖励状态
            reward.UpdateView();
        }


        if (m_WeekRewardItems != null)
        {
            for (int i = 0; i < m_WeekRewardItems.Length; i++)
            {
                m_WeekRewardItems[i].UpdateView();
            }
        }
    }

    private void GetRewardRes(GameMsgBase msgBase)
    {
        GameMsg_S2C_GetActivenessRewardRes res = msgBase as GameMsg_S2C_GetActivenessRewardRes;

        // Only a reply with an empty Error acts.
        if (res != null && string.IsNullOrEmpty(res.Error))
        {
            ActivenessRewardInfo rewardInfo = null;
            // The week flag decides how Index is read: as a position in m_WeekRewardItems, or as a
            // key of the daily dictionary.
            if (res.IsWeekReward)
            {
                UpdateWeekReward(res.Index);
                rewardInfo = ActivenessData.GetWeekRewardByIndex(res.Index);
            }
            else
            {
                UpdateReward(res.Index);
                rewardInfo = ActivenessData.GetRewardByIndex(res.Index);
            }

            if (rewardInfo != null)
            {
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.ActivenessReceiveReward;
                param.m_str = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");
                param.SetReward(rewardInfo.RewardElemList);
                param.AddMoney(Money_Type.GoldCoin, rewardInfo.Money);
                param.AddMoney(Money_Type.MBbind, rewardInfo.BindMCoin);
                // The reward window gets the reward's items, gold coins and bound coins, plus its
                // threshold as text.
                param.m_ReservedData = rewardInfo.MinActiveness.ToString();
                UIMgr.ShowUISync(UIFlag.ui_reward, param);
            }

        }
    }

    private void UpdateReward(ushort index)
    {
        if (m_RewardCtrlsDic.ContainsKey(index))
        {
            ActivenessReward reward = m_RewardCtrlsDic[index];
            reward.UpdateView();
        }
        else
        {
            Debug.LogError("Update Reward Error : invalid index !");
        }

    }

    private void UpdateWeekReward(ushort index)
    {
        // Here index is a position in the week array, not a reward key.
        if (index < m_WeekRewardItems.Length)
        {
            ActivenessReward reward = m_WeekRewardItems[index];
            reward.UpdateView();
        }
        else
        {
            Debug.LogError("Update Reward Error : invalid index !");
        }

    }

    #endregion

}
