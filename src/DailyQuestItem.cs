/*
 * Shows one quest as a row in a list. InitItem takes a quest ID and loads both the quest's current
 * state and its local definition. RefreshItem then fills the title, condition text, type name,
 * progress bar, buttons, recommend mark and a paged reward grid. Building the condition text also
 * sums completed and required counts into fields that the progress bar reads right after. The
 * buttons lead to a jump, a music choice sent to the room, or a reward claim that may first ask
 * for confirmation and hands a summary of the rewards to the owning controller. ClearItemData
 * resets the row so it can be reused.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Tips;

public class DailyQuestItem : MiShuItemBase
{

    #region Serialized Member Fields

    [SerializeField]
    private UILabel m_QuestTitle;
    [SerializeField]
    private UILabel m_Condition;
    [SerializeField]
    private UILabel m_QuestType;
    [SerializeField]
    private UILabel m_Progress;
    [SerializeField]
    private UISprite m_ProgressSpreite;
    [SerializeField]
    private GameObject m_PregressObj;
    [SerializeField]
    private GameObject m_GetRewardBtn;
    [SerializeField]
    private UIImageButton m_JumpBtn;
    [SerializeField]
    private GameObject m_GetMusicBtn;
    [SerializeField]
    private UILabel m_GetRewardLbl;
    [SerializeField]
    private GameObject m_Recommend;
    [SerializeField]
    private OverlappedGrid m_RewardOverlapped;

    #endregion

    #region Private Memeber Fields

    private QuestItem m_CurQuestItem;
    private CQuestDocNew m_CurQuestDoc;
    private ushort m_QuestID;

    /// <summary>
    /// Summed by GetQuestConditionString over all completion conditions and then read by
    /// SetProgressState. A required total of zero means no bar is shown.
    /// </summary>
    private float nCompleteCount;
    private float nRequireCount;
    /// <summary>
    /// Cached confirmation text. Null means it has not been computed yet; empty means it was
    /// computed and no confirmation is needed. InitItem and ClearItemData reset it to null.
    /// </summary>
    private string m_ConfirmStr;

    /// <summary>
    /// Bar height at full progress, in local scale units.
    /// </summary>
    [SerializeField]
    private float m_SpriteLength = 250;
    #endregion

    #region Override Properties

    protected override PrideLor.Client.Data.MiShu.JumpType JumpTarget
    {
        get
        {
            // With no quest loaded there is no jump target.
            return m_CurQuestItem != null ? m_CurQuestItem.m_JumpTarget : JumpType.None;
        }
    }

    public MiShuUI_Control MiShuCtrl
    {
        get
        {
            return m_MiShuCtrl;
        }
    }

    #endregion

    #region Override Methods

    public override void InitItem(object data)
    {
        // data must be a boxed ushort; the unboxing cast throws for any other type, including a
        // boxed int.
        m_QuestID = (ushort)data;
        m_CurQuestItem = QuestData.GetQuestByID(m_QuestID);
        m_CurQuestDoc = QuestData.GetLocalDataByID(m_QuestID);
        m_ConfirmStr = null;
        RefreshItem();
    }

    public override void DestroyItem()
    {

    }

    public override void RefreshItem()
    {
        // Nothing is refreshed when the quest ID was not found in QuestData.
        if (m_CurQuestItem != null)
        {
            if (m_QuestTitle != null)
            {
                m_QuestTitle.text = m_CurQuestItem.m_strName;
            }

            if (m_Condition != null)
            {
                // Besides the text, this call recomputes nCompleteCount and nRequireCount, so it
                // has to run before SetProgressState below.
                m_Condition.text = GetQuestConditionString(m_CurQuestDoc, m_CurQuestItem);
            }

            if (m_QuestType != null)
            {
                // The type name comes from a tip key built from the numeric type; for example,
                // type 2 reads the key "Quest_TypeName_2".
                m_QuestType.text = SystemTips.GetTipsContent("Quest_TypeName_" + m_CurQuestItem.m_nType);
            }

            //处理进度条状态
            SetProgressState(m_CurQuestItem);
            //处理按钮状态
            SetBtnState(m_CurQuestItem);
            //设置推荐
            SetRecommendState();
            //刷新奖励
            RefreshRewardGrid();

        }
    }

    #endregion

    #region Public Methods

    public void ClearItemData()
    {
        // The data on each reward grid item is also cleared, so a reused row shows nothing stale.
        ClearDailyRewardData();
        m_CurQuestItem = null;
        m_CurQuestDoc = null;
        m_ConfirmStr = null;
        m_QuestID = 0;
        nCompleteCount = 0;
        nRequireCount = 0;
    }

    #endregion

    #region Private Methods


    #region  Show State

    private void SetRecommendState()
    {
        if (m_Recommend != null && m_CurQuestItem != null)
        {
            m_Recommend.SetActive(m_CurQuestItem.m_IsRecommend);
        }
    }

    /// <summary>
    /// Shows one of three buttons. Before CanGetReward, the music button appears when the quest
    /// asks for a music and the player hosts a normal room; otherwise the jump button appears,
    /// disabled while QuestData.CanJump is false. At CanGetReward or later, the reward button
    /// appears, labelled as claimable or as already claimed.
    /// </summary>
    private void SetBtnState(QuestItem qItem)
    {
        if (qItem != null && m_GetRewardBtn != null && m_JumpBtn != null)
        {
            if (qItem.m_nState < (int)QuestUIState.CanGetReward)
            {
                bool bShowMusicBtn = false;
                if (m_CurQuestDoc != null
                    && m_CurQuestDoc.Complete != null
                    && RoomData.RoomType == CreateRoomType.Normal
                    && RoomData.IsHost
                    && m_CurQuestDoc.Complete.ContainsKey(Quest_Complete_Type.Quest_Complete_UseMusic))
                {
                    UIUtils.SetActive(m_GetMusicBtn, true);

                    UIUtils.SetActive(m_GetRewardBtn, false);

                    UIUtils.SetActive(m_JumpBtn.gameObject, false);

                    bShowMusicBtn = true;
                }

                if (!bShowMusicBtn)
                {
                    UIUtils.SetActive(m_GetMusicBtn, false);

                    UIUtils.SetActive(m_GetRewardBtn, false);

                    UIUtils.SetActive(m_JumpBtn.gameObject, true);

                    m_JumpBtn.isEnabled = true;

                    if (!QuestData.CanJump)
                    {
                        m_JumpBtn.isEnabled = false;
                    }
                }
            }
            else if (qItem.m_nState >= (int)QuestUIState.CanGetReward)
            {
                UIUtils.SetActive(m_GetMusicBtn, false);

                UIUtils.SetActive(m_GetRewardBtn, true);

                UIUtils.SetActive(m_JumpBtn.gameObject, false);

                string stateStr = null;

                if (qItem.m_nState == (int)QuestUIState.HasGetReward)
                {
                    stateStr = SystemTips.GetTipsContent("Quest_HasGetReward");
                }
                else if (qItem.m_nState == (int)QuestUIState.CanGetReward)
                {
                    stateStr = SystemTips.GetTipsContent("Quest_CanGetReward");
                }

                if (m_GetRewardLbl != null)
                {
                    m_GetRewardLbl.text = stateStr;
                }
            }

            // This runs after both branches, so a quest without a jump target never shows the jump
            // button, whatever its state.
            if (qItem.m_JumpTarget == JumpType.None)
            {
                m_JumpBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With the default length of 250, 3 of 5 done gives 0.6 and a height of 150, with the text
    /// "3/5". A count of 7 of 5 is clamped to 5/5. A quest that can be claimed fills the bar even
    /// when the counts are short, and a zero ratio uses height 1 so a sliver stays visible.
    /// </summary>
    private void SetProgressState(QuestItem qItem)
    {
        float fProgress = 0f;

        if (nRequireCount != 0)
        {
            if (m_PregressObj != null && qItem != null)
            {
                if (nCompleteCount > nRequireCount)
                {
                    nCompleteCount = nRequireCount;
                }
                // nRequireCount is known to be non-zero here, so the float division is defined.
                fProgress = nCompleteCount / nRequireCount;

                if (m_Progress != null)
                {
                    m_Progress.text = nCompleteCount.ToString() + "/" + nRequireCount.ToString();
                }

                if (qItem.m_nState >= (int)QuestUIState.CanGetReward)
                {
                    fProgress = 1F;
                }

                if (m_ProgressSpreite != null)
                {
                    Vector3 tempScale = m_ProgressSpreite.transform.localScale;
                    if (fProgress == 0)
                    {
                        tempScale.y = 1f;
                    }
                    else
                    {
                        tempScale.y = m_SpriteLength * fProgress;
                    }

                    m_ProgressSpreite.transform.localScale = tempScale;
                }

                m_PregressObj.SetActive(true);
            }
        }
        else
        {
            // No required count means no bar.
            m_PregressObj.SetActive(false);
        }
    }

    #endregion

    #region Data Process

    /// <summary>
    /// Starts with the prefix from PreGetCompleteString, then appends each condition's text
    /// followed by cs_End while summing the counts. TrimEnd with a char array strips any trailing
    /// characters found in cs_End, rather than the string as a whole, and cs_EndAll then closes the
    /// text. The result is empty when nothing was appended.
    /// </summary>
    private string GetQuestConditionString(CQuestDocNew qDoc, QuestItem qItem)
    {
        string conditionStr = string.Empty;
        string cs_End = CompleteString.Instance.cs_End;
        string cs_All = CompleteString.Instance.cs_EndAll;
        Dictionary<Quest_Complete_Type, IQuestComplete> dicComplete = qDoc.Complete;

        StringBuilder sb = new StringBuilder();

        // Reset so the counts reflect only this call.
        nCompleteCount = 0;
        nRequireCount = 0;

        #region Get Suffix String

        sb.Append(Quest_Uitl.PreGetCompleteString(dicComplete, qItem));

        foreach (KeyValuePair<Quest_Complete_Type, IQuestComplete> pair in dicComplete)
        {
            IQuestComplete tempComplete = pair.Value;
            if (tempComplete != null)
            {
                sb.Append(Quest_Uitl.GetCompleteString(tempComplete, qItem));
                sb.Append(cs_End);
                nCompleteCount += Quest_Uitl.GetCompleteCount(tempComplete, qItem);
                nRequireCount += Quest_Uitl.GetTargetCount(tempComplete, qItem);
            }
        }

        #endregion


        if (sb.Length > 0)
        {
            conditionStr = sb.ToString();
            conditionStr = conditionStr.TrimEnd(CompleteString.Instance.cs_End.ToCharArray());
            conditionStr += cs_All;
        }

        return conditionStr;
    }

    /// <summary>
    /// Joins each condition's non-empty confirmation text with cs_End between items, leaving no
    /// trailing separator, and wraps the result in the Quest_Reward_Confirm tip. Returns null when
    /// the doc, its conditions or every text is missing.
    /// </summary>
    private string GetRewardConfirmString(CQuestDocNew qDoc)
    {
        StringBuilder sb = new StringBuilder();

        if (qDoc == null)
        {
            return null;
        }

        Dictionary<Quest_Complete_Type, IQuestComplete> dicComplete = qDoc.Complete;

        if (dicComplete == null)
        {
            return null;
        }

        string tempStr = null;
        string midStr = CompleteString.Instance.cs_End;

        foreach (IQuestComplete itemComplete in dicComplete.Values)
        {
            if (itemComplete == null)
            {
                continue;
            }

            tempStr = itemComplete.GetRewardComfirmString();

            if (string.IsNullOrEmpty(tempStr))
            {
                continue;
            }

            if (sb.Length > 0)
            {
                sb.Append(midStr);
            }

            sb.Append(tempStr);
        }

        return sb.Length > 0 ? SystemTips.GetTipsContent("Quest_Reward_Confirm", sb.ToString()) : null;
    }

    #endregion

    #region Button Handle

    private void RefreshRewardGrid()
    {
        if (m_RewardOverlapped != null)
        {
            if (m_CurQuestDoc != null)
            {
                // The reward list is chosen by the main player's sex type, and the grid receives
                // this row as its owner.
                m_RewardOverlapped.RefreshGrid(m_CurQuestDoc.GetRewardInfoList(CommonLogic.GetMainPlayerSexType()), this);
            }
        }
    }

    /// <summary>
    /// Folds all rewards into one RewardItemAndMoney: numerical rewards are added, items become
    /// RewardItemElem entries, a medal overwrites the medal ID and card frames are added. Every
    /// numerical, medal or frame entry sets the VIP type, so the last such entry decides it.
    /// Without a doc, the window data carries only its title, content and type.
    /// </summary>
    private RewardWithVipWndParam GetShowRewardData()
    {
        string title = SystemTips.GetTipsContent("RewardWithVip_Title");
        string content = SystemTips.GetTipsContent("RewardWithVip_Content");
        byte type = (byte)RewardWithVipType.Quest;
        RewardWithVipWndParam retData = new RewardWithVipWndParam(title, content, type);
        List<RewardItemAndMoney> listReward = new List<RewardItemAndMoney>();
        RewardItemAndMoney reward = new RewardItemAndMoney();

        if (m_CurQuestDoc != null)
        {
            CQuestNumerical numerical = null;
            CQuestItem item = null;
            QuestMedalItem medal = null;
            QuestCardFrameItem cardFrame = null;
            List<RewardItemElem> listItem = new List<RewardItemElem>();
            RewardItemElem tempItem = null;

            List<object> listRewardInfo = m_CurQuestDoc.GetRewardInfoList(CommonLogic.GetMainPlayerSexType());

            for (int i = 0; i < listRewardInfo.Count; i++)
            {
                object rewardInfo = listRewardInfo[i];
                numerical = rewardInfo as CQuestNumerical;
                item = rewardInfo as CQuestItem;
                medal = rewardInfo as QuestMedalItem;
                cardFrame = rewardInfo as QuestCardFrameItem;

                if (numerical != null)
                {
                    reward.AddNumericalReward(numerical.m_ItemType, numerical.Value);
                    reward.m_nRewardType = numerical.m_IsVIP ? (byte)QuestItemAwardType.VipAward : (byte)0;
                }

                if (item != null)
                {
                    tempItem = new RewardItemElem();
                    tempItem.m_nItemID = item.ItemID;
                    tempItem.m_nCount = item.QuantityRequired;
                    tempItem.m_nMatune = item.ValidTime;
                    listItem.Add(tempItem);
                }

                if (medal != null)
                {
                    reward.m_nMedalID = medal.m_MedalId;
                    reward.m_nRewardType = medal.m_IsVIP ? (byte)QuestItemAwardType.VipAward : (byte)0;
                }

                if (cardFrame != null)
                {
                    reward.AddCardFrame(cardFrame);
                    reward.m_nRewardType = cardFrame.m_IsVIP ? (byte)QuestItemAwardType.VipAward : (byte)0;
                }
            }

            // The item list is attached once, after the loop, and the single summary becomes the
            // only entry in the list passed to the window.
            reward.m_ListRewardItems = listItem;
            listReward.Add(reward);
            retData.SetReward(listReward);
        }

        return retData;
    }

    /// <summary>
    /// Starts from song 0, mode 0, level 1 and scene 0, overrides each value from the conditions of
    /// the first unfinished music, and then sends the choice.
    /// </summary>
    private void OnClickGetMusic()
    {
        short mSongID = 0;
        byte mSongMode = 0;
        byte mSongLevel = 1;
        byte mSceneID = 0;

        QuestCompleteUseMusic tempComplete = null;
        if (m_CurQuestDoc != null && m_CurQuestDoc.Complete != null)
        {
            if (m_CurQuestDoc.Complete.ContainsKey(Quest_Complete_Type.Quest_Complete_UseMusic))
            {
                // The as cast yields null when the entry has a different type.
                tempComplete = m_CurQuestDoc.Complete[Quest_Complete_Type.Quest_Complete_UseMusic] as QuestCompleteUseMusic;
            }
        }

        #region Get Music Info

        // GetCompleteMusicInfo needs a non-null condition. The music button that leads here is
        // shown only when the doc has a UseMusic entry.
        CompleteMusicInfo tempInfo = GetCompleteMusicInfo(tempComplete);

        if (tempInfo != null)
        {
            mSongID = (short)tempInfo.MusicID;

            //get the condition Song Level
            if (tempInfo.MusicQuest.ContainsKey(Quest_Complete_Type.Music_Complete_Diff))
            {
                MusicCompleteDiff gameDiff = tempInfo.MusicQuest[Quest_Complete_Type.Music_Complete_Diff] as MusicCompleteDiff;
                if (gameDiff != null)
                {
                    mSongLevel = (byte)gameDiff.Diff;
                }
            }

            //get the condition  scene
            if (tempInfo.MusicQuest.ContainsKey(Quest_Complete_Type.Music_Complete_Model))
            {
                MusicCompleteModel condScene = tempInfo.MusicQuest[Quest_Complete_Type.Music_Complete_Model] as MusicCompleteModel;
                if (condScene != null)
                {
                    mSongMode = (byte)condScene.Model;
                }
            }

            //get the condition scene id
            if (tempInfo.MusicQuest.ContainsKey(Quest_Complete_Type.Music_Complete_Scene))
            {
                MusicCompleteScene condScene = tempInfo.MusicQuest[Quest_Complete_Type.Music_Complete_Scene] as MusicCompleteScene;
                if (condScene != null)
                {
                    mSceneID = (byte)condScene.SceneID;
                }
            }
        }

        #endregion

        SendSelectMusic(mSongID, mSongMode, mSongLevel, mSceneID);
    }

    /// <summary>
    /// Returns the first music, in dictionary order, whose completed count differs from the quest's
    /// target for it. Returns null when all counts match or no quest is loaded.
    /// </summary>
    private CompleteMusicInfo GetCompleteMusicInfo(QuestCompleteUseMusic tempComplete)
    {
        CompleteMusicInfo retData = null;

        foreach (ushort musicIDTemp in tempComplete.MusicList.Keys)
        {
            CompleteMusicInfo tempInfo = tempComplete.MusicList[musicIDTemp];

            if (m_CurQuestItem != null && tempInfo != null)
            {
                uint tempTargetTimes = m_CurQuestItem.GetTargetTimes(tempInfo.MusicID);
                uint tempCompleteTimes = tempInfo.CompleteCount;

                // do not achieve the target
                if (tempTargetTimes != tempCompleteTimes)
                {
                    retData = tempInfo;
                    break;
                }
            }
        }

        return retData;
    }

    private void SendSelectMusic(
        short mSongID,
        byte mSongMode,
        byte mSongLevel,
        byte choosedScene)
    {
        // The lambda fills the outgoing message, including the current room type. The two message
        // types after it are the replies this send is paired with.
        MsgSender.SendMsg<GameMsg_C2S_ChangeMusicInfo>(
            (GameMsg_C2S_ChangeMusicInfo msg) =>
            {
                if (msg != null)
                {
                    msg.m_nScene = choosedScene;
                    msg.m_nMusic = mSongID;
                    msg.m_nMode = mSongMode;
                    msg.m_nLevel = mSongLevel;
                    msg.m_nRoomType = (byte)RoomData.RoomType;
                }
            },
            GameMsgType.MSG_S2C_ChangeMusicInfoSuc,
            GameMsgType.MSG_S2C_ChangeMusicInfoFail);
    }

    private void OnClickNext()
    {
        if (m_RewardOverlapped != null)
        {
            m_RewardOverlapped.ShowNext();
        }
    }

    private void OnClickPre()
    {
        if (m_RewardOverlapped != null)
        {
            m_RewardOverlapped.ShowPre();
        }
    }

    /// <summary>
    /// The reward summary is built before asking, so pressing Yes sends the same data. With the
    /// cache, the confirmation text is looked up only once per loaded quest.
    /// </summary>
    private void OnClickGetReward()
    {
        if (m_MiShuCtrl != null && m_CurQuestItem != null)
        {
            RewardWithVipWndParam tempData = GetShowRewardData();

            if (m_ConfirmStr == null)
            {
                m_ConfirmStr = GetRewardConfirmString(m_CurQuestDoc);
                if (m_ConfirmStr == null)
                {
                    // An empty string marks the text as checked with none needed, so the lookup is
                    // not repeated on the next click.
                    m_ConfirmStr = string.Empty;
                }
            }

            if (string.IsNullOrEmpty(m_ConfirmStr))
            {
                m_MiShuCtrl.RequestGetReward(m_CurQuestItem.m_nQuestID,tempData);
            }
            else
            {
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(
                    m_ConfirmStr,
                    () =>
                    {
                        m_MiShuCtrl.RequestGetReward(m_CurQuestItem.m_nQuestID,tempData);
                    },
                    null);
            }
        }
    }

    /// <summary>
    /// Walks every cached item of the grid, not only the one on show, and clears each
    /// DailyRewardItem's data.
    /// </summary>
    private void ClearDailyRewardData()
    {
        DailyRewardItem rewardItem = null;

        if (m_RewardOverlapped != null
            && m_RewardOverlapped.Unit != null
            && m_RewardOverlapped.Unit.ItemMgr != null)
        {
            DragpanelItemCache<OverlappedItemBase> tempdCache
                = m_RewardOverlapped.Unit.ItemMgr.ItemCache;

            if (tempdCache != null)
            {
                for (int i = 0; i < tempdCache.ItemList.Count; i++)
                {
                    rewardItem = tempdCache.ItemList[i].GetComponent<DailyRewardItem>();

                    if (rewardItem != null)
                    {
                        rewardItem.ClearData();
                    }
                }
            }
        }
    }

    #endregion

    #endregion
}
