/*
 * Holds the newcomer quest state in static fields that every caller shares. AddQuest replaces
 * everything from one server message. It clears first, then copies each quest into a new QuestItem
 * and appends the quest docs, so a repeated message leaves no duplicates. SetQuestState and
 * UpdateQuest then change single quests in place, found by ID, and the getters read the same
 * lists. GetQuestRewards joins a quest to its doc by ID, and ClearFresherQuestData returns
 * everything to the closed, empty state.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MiShu;

namespace PrideLor.Client.Logic.MiShu
{
    /// <summary>
    /// The newcomer quests: whether they are open, the quest the player has reached, each quest's
    /// state and target progress, and its description and rewards.
    /// </summary>
    public class FresherQuestData
    {
        public static bool m_bIsOpen = false;
        public static ushort m_CurrentQuest = 0;
        private static List<QuestItem> s_Quests = new List<QuestItem>();
        private static List<CFresherQuestDoc> s_QuestDocs = new List<CFresherQuestDoc>();

        public static void AddQuest(GameMsg_S2C_SendFresherQuest msg)
        {
            // Clearing first makes this a full replace rather than a merge; quests and docs from
            // an earlier message are dropped.
            ClearFresherQuestData();
            m_bIsOpen = msg.m_bIsOpen;
            m_CurrentQuest = msg.m_bCurrentQuestID;
            foreach (QuestInfo info in msg.m_questList)
            {
                // Each quest gets its own QuestItem. AddRange copies the target references into
                // the item's own list, so the target objects are the same ones the message holds.
                QuestItem item = new QuestItem();
                item.m_nQuestID = info.m_nQuestID;
                item.m_nState = info.m_nState;
                item.m_strJsonProgress = info.m_strJsonProgress;
                item.m_listTarget.AddRange(info.m_listTarget);
                s_Quests.Add(item);
            }
            s_QuestDocs.AddRange(msg.mListQuestDoc);
        }

        public static List<QuestItem> GetQuests()
        {
            // Returns the live list, not a copy. Callers see later state changes, and AddQuest
            // clears and refills this same list.
            return s_Quests;
        }

        public static CFresherQuestDoc GetQuestDocByID(ushort questID)
        {
            // Returns the first doc with a matching ID, or null when none matches.
            return s_QuestDocs.Find(doc => doc.m_QuestID == questID);
        }

        /// <summary>
        /// The quest's reward, then its VIP reward.
        /// </summary>
        public static List<RewardItemAndMoney> GetQuestRewards(QuestItem quest)
        {
            List<RewardItemAndMoney> rewards = new List<RewardItemAndMoney>();
            // A null quest, or a quest with no doc, gives an empty list. Otherwise the list always
            // has exactly two entries: the normal reward at index 0 and the VIP reward at index 1.
            CFresherQuestDoc doc = quest != null ? GetQuestDocByID(quest.m_nQuestID) : null;
            if (doc != null)
            {
                rewards.Add(doc.m_RewardItem);
                rewards.Add(doc.m_VipRewardItem);
            }
            return rewards;
        }

        public static void SetQuestState(ushort questID, byte state)
        {
            // An ID not in the list is ignored without error.
            QuestItem quest = s_Quests.Find(item => item.m_nQuestID == questID);
            if (quest != null)
            {
                quest.m_nState = state;
            }
        }

        public static void UpdateQuest(ushort questID, int completeCount)
        {
            QuestItem quest = s_Quests.Find(item => item.m_nQuestID == questID);
            if (quest != null)
            {
                // Every target of the quest gets the same count: with two targets and
                // completeCount 3, both show 3. The int is cast to uint, so a negative count wraps
                // to a large value.
                foreach (QuestTargetSend target in quest.m_listTarget)
                {
                    target.m_nCompleteCount = (uint)completeCount;
                }
            }
        }

        /// <summary>
        /// Quests done but whose reward is not yet taken.
        /// </summary>
        public static int GetUnAwardCount()
        {
            // Counts the quests whose state byte equals QuestState.UnAward; 0 when the list is
            // empty.
            return s_Quests.FindAll(item => item.m_nState == (byte)QuestState.UnAward).Count;
        }

        public static void ClearFresherQuestData()
        {
            // Also runs at the start of AddQuest, so a partial reset never mixes with new data.
            m_bIsOpen = false;
            m_CurrentQuest = 0;
            s_Quests.Clear();
            s_QuestDocs.Clear();
        }
    }
}
