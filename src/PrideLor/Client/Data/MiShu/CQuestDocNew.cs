/*
 * Reads one quest from the binary quest table and then answers questions about it. Load must run
 * first. It reads the base info, then three ushort-counted lists (conditions, completion goals,
 * rewards), where each entry is a ushort type followed by fields that only the object made by that
 * type's factory knows how to read. Conditions and goals are keyed by type, so the last entry of a
 * repeated type wins, while rewards keep their table order. The getters cast the stored goal to
 * its concrete class and fall back to an empty list, UF_None or 0 when it is absent or of another
 * class.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// One quest of the quest table: its head, then its conditions, goals and rewards, each list a
    /// ushort count of entries that start with a ushort type and go on with that type's own
    /// fields, read by the object its factory makes.
    /// </summary>
    public class CQuestDocNew : IStaticDataBase
    {
        private CQuestBaseInfo m_BaseInfo = new CQuestBaseInfo();
        /// <summary>
        /// Records every condition type read, including those the factory made no object for, so
        /// IsRechargeQuest sees a type even when no condition object was stored.
        /// </summary>
        private List<Quest_Condition_Type> m_ConditionTypes = new List<Quest_Condition_Type>();
        private Dictionary<Quest_Condition_Type, IQuestCondition> m_Condition = new Dictionary<Quest_Condition_Type, IQuestCondition>();
        private Dictionary<Quest_Complete_Type, IQuestComplete> m_Complete = new Dictionary<Quest_Complete_Type, IQuestComplete>();
        private List<IQuestReward> m_Rewards = new List<IQuestReward>();

        public uint ID
        {
            get { return m_BaseInfo.ID; }
        }

        public CQuestBaseInfo BaseInfo
        {
            get { return m_BaseInfo; }
        }

        public Dictionary<Quest_Complete_Type, IQuestComplete> Complete
        {
            get { return m_Complete; }
        }

        public bool Load(XQFileStream xFs)
        {
            m_BaseInfo.Load(xFs);

            // Entries follow each other with no length prefix, so each type's Load must consume
            // exactly its own fields, or every later entry and list is read from the wrong offset.
            ushort count = xFs.ReadUShort();
            for (ushort i = 0; i < count; ++i)
            {
                Quest_Condition_Type type = (Quest_Condition_Type)xFs.ReadUShort();
                m_ConditionTypes.Add(type);
                IQuestCondition condition = QuestConditionFactory.Instance.Create(type);
                // When the factory gives no object for a type, only that entry's two type bytes
                // are consumed.
                if (null != condition)
                {
                    condition.Load(xFs);
                    // The indexer is used instead of Add, so a type listed twice keeps its last
                    // entry rather than throwing.
                    m_Condition[type] = condition;
                }
            }

            count = xFs.ReadUShort();
            for (ushort i = 0; i < count; ++i)
            {
                Quest_Complete_Type type = (Quest_Complete_Type)xFs.ReadUShort();
                IQuestComplete complete = QuestCompleteFactory.Instance.Create(type);
                if (null != complete)
                {
                    complete.Load(xFs);
                    m_Complete[type] = complete;
                }
            }

            count = xFs.ReadUShort();
            for (ushort i = 0; i < count; ++i)
            {
                // Rewards are appended to a list, so repeated reward types all stay, in table
                // order.
                IQuestReward reward = QuestRewardFactory.Instance.Create((Quest_Reward_Type)xFs.ReadUShort());
                if (null != reward)
                {
                    reward.Load(xFs);
                    m_Rewards.Add(reward);
                }
            }
            // There is no failure result; the method returns true whenever the reads complete.
            return true;
        }

        /// <summary>
        /// The goal of that kind, or null when the quest has none.
        /// </summary>
        public IQuestComplete GetComplete(Quest_Complete_Type type)
        {
            IQuestComplete complete = null;
            m_Complete.TryGetValue(type, out complete);
            return complete;
        }

        /// <summary>
        /// The item IDs of the use-item goal; empty without one.
        /// </summary>
        public List<uint> GetCompleteUseItems()
        {
            QuestCompleteUseItem useItem = GetComplete(Quest_Complete_Type.Quest_Complete_UseItem) as QuestCompleteUseItem;
            // A goal that is absent, or stored under that key with another class, passes null here
            // and yields an empty list.
            return GetItemIDs(useItem == null ? null : useItem.Items);
        }

        /// <summary>
        /// The cloth IDs of the use-cloth goal; empty without one.
        /// </summary>
        public List<uint> GetCompleteUseCloths()
        {
            QuestCompleteUseCloth useCloth = GetComplete(Quest_Complete_Type.Quest_Complete_UseCloth) as QuestCompleteUseCloth;
            return GetItemIDs(useCloth == null ? null : useCloth.Items);
        }

        public CompleteUseFunction GetCompleteFunction()
        {
            QuestCompleteUseFunction useFunction = GetComplete(Quest_Complete_Type.Quest_Complete_UseFunction) as QuestCompleteUseFunction;
            return useFunction == null ? CompleteUseFunction.UF_None : useFunction.Function;
        }

        /// <summary>
        /// The component the quest asks to open; 0 without one.
        /// </summary>
        public uint GetCompleteLocation()
        {
            QuestCompleteOpenComponent openComponent = GetComplete(Quest_Complete_Type.Quest_Complete_OpenComponent) as QuestCompleteOpenComponent;
            return openComponent == null ? 0 : openComponent.ComponentID;
        }

        /// <summary>
        /// A quest conditioned on the charge version counts recharges, which the server tracks.
        /// </summary>
        public bool IsRechargeQuest()
        {
            return m_ConditionTypes.Contains(Quest_Condition_Type.Quest_Condition_ChargeVersion);
        }

        /// <summary>
        /// The rewards for a player of that sex, in table order: CQuestItem for items (of the
        /// sex's list), CQuestNumerical for amounts, QuestMedalItem for medals and
        /// QuestCardFrameItem for card frames; each marked VIP when it comes from the VIP reward.
        /// </summary>
        public List<object> GetRewardInfoList(Sex_Type sex)
        {
            List<object> list = new List<object>();
            // Any sex other than Male gets the girl list.
            bool isBoy = sex == Sex_Type.Male;
            for (int i = 0; i < m_Rewards.Count; ++i)
            {
                IQuestReward reward = m_Rewards[i];
                Quest_Reward_Type type = reward.RewardType;
                if (type == Quest_Reward_Type.Quest_Reward_Item || type == Quest_Reward_Type.Quest_VipReward_Item)
                {
                    bool isVIP = type == Quest_Reward_Type.Quest_VipReward_Item;
                    // The cast follows the reward type, so RewardType must match the class the
                    // factory made for it.
                    Dictionary<uint, CQuestItem> items = isVIP ? ((QuestVipRewardItem)reward).GetDicQuestItem(isBoy) : ((QuestRewardItem)reward).GetDicQuestItem(isBoy);
                    foreach (CQuestItem item in items.Values)
                    {
                        // Each item in the sex's dictionary becomes its own list entry, with the
                        // VIP flag taken from the reward type.
                        item.m_IsVIP = isVIP;
                        list.Add(item);
                    }
                }
                else if (type == Quest_Reward_Type.Quest_Reward_Medal || type == Quest_Reward_Type.Quest_VipReward_Medal)
                {
                    QuestMedalItem medal = new QuestMedalItem();
                    // Unboxing to uint needs Value to hold a boxed uint; the unchecked conversion
                    // to int then wraps values above int.MaxValue, so 4294967295 becomes -1.
                    medal.m_MedalId = (int)(uint)reward.Value;
                    medal.m_IsVIP = type == Quest_Reward_Type.Quest_VipReward_Medal;
                    list.Add(medal);
                }
                else if (type == Quest_Reward_Type.Quest_Reward_CardFrame)
                {
                    // Card frames get no VIP flag here, and a Value of any other type adds
                    // nothing.
                    List<QuestCardFrameItem> frames = reward.Value as List<QuestCardFrameItem>;
                    if (null != frames)
                    {
                        list.AddRange(frames.ConvertAll(frame => (object)frame));
                    }
                }
                else
                {
                    // Every remaining reward type, known or not, becomes a numerical entry; types
                    // GetNumericalType does not map get None.
                    CQuestNumerical numerical = new CQuestNumerical();
                    numerical.m_ItemType = GetNumericalType(type);
                    // Convert.ToInt32 turns a null Value into 0 and throws OverflowException when
                    // the number falls outside the int range.
                    numerical.m_nValue = System.Convert.ToInt32(reward.Value);
                    // The VIP flag depends on the VIP numerical types lying together in the enum
                    // between Quest_VipReward_Exp and Quest_VipReward_BindMCoin; a type declared
                    // outside that range is never flagged.
                    numerical.m_IsVIP = type >= Quest_Reward_Type.Quest_VipReward_Exp && type <= Quest_Reward_Type.Quest_VipReward_BindMCoin;
                    list.Add(numerical);
                }
            }
            return list;
        }

        private static ItemNumerical_Type GetNumericalType(Quest_Reward_Type type)
        {
            // Normal and VIP variants map to the same numerical type; Activeness and Charm have
            // only a normal case.
            switch (type)
            {
                case Quest_Reward_Type.Quest_Reward_Exp:
                case Quest_Reward_Type.Quest_VipReward_Exp:
                    return ItemNumerical_Type.EXP;
                case Quest_Reward_Type.Quest_Reward_Money:
                case Quest_Reward_Type.Quest_VipReward_Money:
                    return ItemNumerical_Type.Money;
                case Quest_Reward_Type.Quest_Reward_Honor:
                case Quest_Reward_Type.Quest_VipReward_Honor:
                    return ItemNumerical_Type.Honor;
                case Quest_Reward_Type.Quest_Reward_Contribution:
                case Quest_Reward_Type.Quest_VipReward_Contribution:
                    return ItemNumerical_Type.Contribution;
                case Quest_Reward_Type.Quest_Reward_VipValue:
                case Quest_Reward_Type.Quest_VipReward_VipValue:
                    return ItemNumerical_Type.VipValue;
                case Quest_Reward_Type.Quest_Reward_Intimacy:
                case Quest_Reward_Type.Quest_VipReward_Intimacy:
                    return ItemNumerical_Type.Intimacy;
                case Quest_Reward_Type.Quest_Reward_BindMCoin:
                case Quest_Reward_Type.Quest_VipReward_BindMCoin:
                    return ItemNumerical_Type.MBCoin;
                case Quest_Reward_Type.Quest_Activeness:
                    return ItemNumerical_Type.Activeness;
                case Quest_Reward_Type.Quest_Reward_Charm:
                    return ItemNumerical_Type.CharmValue;
                default:
                    return ItemNumerical_Type.None;
            }
        }

        /// <summary>
        /// Entries that are not QuestCompleteItem are skipped, so the result can be shorter than
        /// the input.
        /// </summary>
        private static List<uint> GetItemIDs(List<IQuestComplete> items)
        {
            List<uint> ids = new List<uint>();
            if (null != items)
            {
                for (int i = 0; i < items.Count; ++i)
                {
                    QuestCompleteItem item = items[i] as QuestCompleteItem;
                    if (null != item)
                    {
                        ids.Add(item.Item.ItemID);
                    }
                }
            }
            return ids;
        }
    }
}
