/*
 * Defines the quest reward model: an abstract IQuestReward base, one concrete class per reward
 * kind that reads its amount from an XQFileStream, and a factory that turns a Quest_Reward_Type
 * into an empty reward ready for Load. The factory mirrors the completion factory: a private
 * constructor fills a type-to-delegate table, the lazily built Instance exposes it, and Create
 * logs an unknown type or a created object whose RewardType differs from its key. Each reward
 * keeps one numeric field that Load, its typed property and the untyped Value share.
 * GetRewardString formats that number with a template from CompleteString.Instance. QuestItemList
 * separately reads a counted list of CQuestItem entries keyed by ItemID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestRewardFactory
    {
        /// <summary>
        /// Written by AddQuestReward and read by Create; an unregistered type yields null from
        /// Create.
        /// </summary>
        Dictionary<Quest_Reward_Type, CreateQuestReward> m_DicReward = new Dictionary<Quest_Reward_Type, CreateQuestReward>();
        private QuestRewardFactory()
        {
            // Plain and VIP rewards are separate enum values with separate classes, so each needs
            // its own entry here.
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Exp, QuestRewardExp.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Money, QuestRewardMoney.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Honor, QuestRewardHonor.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Contribution, QuestRewardContribution.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_VipValue, QuestRewardVipValue.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Intimacy, QuestRewardIntimacy.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Item, QuestRewardItem.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_BindMCoin, QuestRewardBindMCoin.Create);

            AddQuestReward(Quest_Reward_Type.Quest_VipReward_Exp, QuestVipRewardExp.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_Money, QuestVipRewardMoney.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_Honor, QuestVipRewardHonor.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_Contribution, QuestVipRewardContribution.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_VipValue, QuestVipRewardVipValue.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_Intimacy, QuestVipRewardIntimacy.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_Item, QuestVipRewardItem.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_BindMCoin, QuestVipRewardBindMCoin.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Medal, QuestRewardMedal.Create);
            AddQuestReward(Quest_Reward_Type.Quest_VipReward_Medal, QuestVipRewardMedal.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Activeness, QuestRewardActiveness.Create);
            // QuestRewardCharm has no static Create of its own, so its entry is produced through
            // CreateInstance<T>.Create instead.
            AddQuestReward(Quest_Reward_Type.Quest_Reward_Charm, CreateInstance<QuestRewardCharm>.Create);
            AddQuestReward(Quest_Reward_Type.Quest_Reward_CardFrame, CreateInstance<QuestRewardCardFrame>.Create);
        }

        /// <summary>
        /// Null until the first Instance read, which runs the constructor and its registrations
        /// once.
        /// </summary>
        private static QuestRewardFactory m_Instance = null;
        public static QuestRewardFactory Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new QuestRewardFactory();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// A repeated type is logged and then overwritten, so the last delegate registered for a
        /// type is the one Create uses.
        /// </summary>
        public void AddQuestReward(Quest_Reward_Type nType, CreateQuestReward cm)
        {
            if (m_DicReward.ContainsKey(nType))
            {
                Debug.LogError("register repeat questreward create func, Quest_Reward_Type type: " + nType);
            }
            m_DicReward[nType] = cm;
        }

        /// <summary>
        /// Each reward class shown here creates its object with new, so every call yields a
        /// separate object whose amount stays zero until Load or Value sets it.
        /// </summary>
        public IQuestReward Create(Quest_Reward_Type nType)
        {
            IQuestReward xComplete = null;
            if (m_DicReward.ContainsKey(nType))
            {
                CreateQuestReward cm = m_DicReward[nType];
                xComplete = cm();
                // If, say, Quest_Reward_Medal were registered with QuestVipRewardMedal.Create,
                // RewardType would give Quest_VipReward_Medal and this would log, yet the object
                // is still returned.
                if (xComplete.RewardType != nType)
                {
                    Debug.LogError("register invalid questreward create func, Quest_Reward_Type type: " + nType);
                }
            }
            else
            {
                // An unknown type leaves the result null, and that null is what the caller
                // receives.
                Debug.LogError("register none questreward create func, Quest_Complete_Type type: " + nType);
            }
            return xComplete;
        }

        public delegate IQuestReward CreateQuestReward();
    }

    /// <summary>
    /// Base defaults: RewardType None, a Load that reads nothing, an automatic Value and a null
    /// reward string. A subclass that forgets to override RewardType fails the factory's type
    /// check.
    /// </summary>
    public abstract class IQuestReward
    {
        protected IQuestReward()
        {
        }

        public virtual Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_None; }
        }

        /// <summary>
        /// Not overriding this leaves the stream position untouched, so no payload is consumed for
        /// that reward.
        /// </summary>
        public virtual void Load(XQFileStream xFs)
        {
        }

        /// <summary>
        /// Here an automatic property holding any object; each subclass redirects it to its own
        /// typed field.
        /// </summary>
        public virtual object Value
        {
            get;
            set;
        }

        /// <summary>
        /// Null here, while several subclasses return string.Empty, so callers may see either value
        /// for rewards with no text.
        /// </summary>
        public virtual string GetRewardString()
        {
            return null;
        }
    }


    /// <summary>
    /// Collects quest items read from a stream, keeping at most one entry per ItemID.
    /// </summary>
    class QuestItemList
    {
        public QuestItemList()
        {

        }

        Dictionary<uint, CQuestItem> m_DicItem = new Dictionary<uint, CQuestItem>();
        public Dictionary<uint, CQuestItem> DicItem
        {
            get { return m_DicItem; }
        }

        public void Load(XQFileStream xFs)
        {
            // The count is an unsigned 16-bit value, so at most 65535 items are read, and a count
            // of 0 reads nothing further.
            UInt16 nNum = xFs.ReadUShort();
            for (UInt16 i = 0; i < nNum; ++i )
            {
                CQuestItem xQItem = new CQuestItem();
                xQItem.ReadDoc(ref xFs);
                // Each item is read in full before the duplicate check, so a repeated ID still
                // consumes its bytes and later items stay aligned.
                AddItem(xQItem);
            }
        }

        private void AddItem(CQuestItem item)
        {
            // The first item with a given ID is kept and later ones are dropped, the opposite of
            // the factories' last-wins overwrite.
            if (!m_DicItem.ContainsKey(item.ItemID))
            {
                m_DicItem.Add(item.ItemID, item);
            }
            else
            {
                Debug.LogError("QuestRewardItem SameKey ,ID is " + item.ItemID);
            }
        }
    }

    public class QuestRewardMedal : IQuestReward
    {
        /// <summary>
        /// Shared by Load, MedalID and Value, so a change through any one of them shows through the
        /// other two.
        /// </summary>
        private uint m_nMedalID;

        public QuestRewardMedal()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardMedal();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Medal; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nMedalID);
        }

        public uint MedalID
        {
            get { return m_nMedalID; }
            set { m_nMedalID = value; }
        }


        public override object Value
        {
            get { return m_nMedalID; }
            // This is an unboxing cast, so the object must be a boxed uint exactly; a boxed int
            // throws InvalidCastException.
            set { m_nMedalID = (uint)value;}
        }

        public override string GetRewardString()
        {
            // Empty rather than the base's null, so medal rewards produce no text line.
            return string.Empty;
        }

    }
    public class QuestVipRewardMedal : IQuestReward
    {
        /// <summary>
        /// Same layout and behaviour as QuestRewardMedal; only the RewardType key differs, which
        /// keeps the factory check apart for the two types.
        /// </summary>
        private uint m_nMedalID;

        public QuestVipRewardMedal()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestVipRewardMedal();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_VipReward_Medal; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nMedalID);
        }

        public uint MedalID
        {
            get { return m_nMedalID; }
            set { m_nMedalID = value; }
        }


        public override object Value
        {
            get { return m_nMedalID; }
            set { m_nMedalID = (uint)value; }
        }

        public override string GetRewardString()
        {
            return string.Empty;
        }

    }

    public class QuestRewardExp : IQuestReward
    {
        private uint m_Exp;

        public QuestRewardExp()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardExp();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Exp; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The reward's whole payload is this one unsigned value.
            xFs.ReadUInt(ref m_Exp);
        }

        public uint Exp
        {
            get { return m_Exp; }
            set { m_Exp = value; }
        }


        public override object Value
        {
            get { return m_Exp; }
            set { m_Exp = (uint)value; }
        }

        public override string GetRewardString()
        {
            // With m_Exp = 500, the number 500 replaces the template's placeholder, for example
            // {0}.
            return string.Format(CompleteString.Instance.cs_RewardExp, m_Exp);
        }
    }

    public class QuestRewardMoney : IQuestReward
    {
        private uint m_Money;

        public QuestRewardMoney()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardMoney();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Money; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_Money);
        }

        public uint Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }


        public override object Value
        {
            get { return m_Money; }
            set { m_Money = (uint)value; }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardMoney, m_Money);
        }
    }


    public class QuestRewardHonor : IQuestReward
    {
        /// <summary>
        /// Signed, unlike Exp and Money, and read with ReadInt to match.
        /// </summary>
        private int m_Honor;

        public QuestRewardHonor()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardHonor();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Honor; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Honor);
        }

        public int Honor
        {
            get { return m_Honor; }
            set { m_Honor = value; }
        }


        public override object Value
        {
            get { return m_Honor; }
            // Unboxing needs a boxed int here; a boxed uint or long throws InvalidCastException.
            set { m_Honor = (int)value; }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardHonor, m_Honor);
        }
    }

    /// <summary>
    /// 任务活跃度
    /// </summary>
    public class QuestRewardActiveness : IQuestReward
    {
        /// <summary>
        /// Read and exposed like the other rewards, but GetRewardString returns no text for it.
        /// </summary>
        private int m_Activeness;

        public QuestRewardActiveness()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardActiveness();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Activeness; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Activeness);
        }

        /// <summary>
        /// 任务活跃度
        /// </summary>
        public int Activeness
        {
            get { return m_Activeness; }
            set { m_Activeness = value; }
        }


        public override object Value
        {
            get { return m_Activeness; }
            set { m_Activeness = (int)value; }
        }

        public override string GetRewardString()
        {
            return string.Empty;
        }
    }

    public class QuestRewardCharm : IQuestReward
    {
        /// <summary>
        /// Only reachable through the factory's CreateInstance entry, since this class has no
        /// static Create.
        /// </summary>
        private int m_CharmValue;

        public QuestRewardCharm()
        {
        }

        /// <summary>
        /// Must stay Quest_Reward_Charm to match the factory key, or every Create for that type
        /// logs an error.
        /// </summary>
        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Charm; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_CharmValue);
        }

        /// <summary>
        /// 魅力值
        /// </summary>
        public int CharmValue
        {
            get { return m_CharmValue; }
            set { m_CharmValue = value; }
        }


        public override object Value
        {
            get { return m_CharmValue; }
            set { m_CharmValue = (int)value; }
        }

        public override string GetRewardString()
        {
            // No formatted text for charm, as with medal and activeness.
            return string.Empty;
        }
    }

    public class QuestRewardContribution : IQuestReward
    {
        private int m_Contribution;

        public QuestRewardContribution()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardContribution();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Contribution; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Contribution);
        }

        public int Contribution
        {
            get { return m_Contribution; }
            set { m_Contribution = value; }
        }


        public override object Value
        {
            get { return m_Contribution; }
            set { m_Contribution = (int)value; }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardContribution, m_Contribution);
        }
    }

    public class QuestRewardVipValue : IQuestReward
    {
        private int m_VipValue;

        public QuestRewardVipValue()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardVipValue();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_VipValue; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_VipValue);
        }

        public int VipValue
        {
            get { return m_VipValue; }
            set { m_VipValue = value; }
        }


        public override object Value
        {
            get { return m_VipValue; }
            set { m_VipValue = (int)value; }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardVip, m_VipValue);
        }
    }

    public class QuestRewardIntimacy : IQuestReward
    {
        private int m_Intimacy;

        public QuestRewardIntimacy()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardIntimacy();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_Intimacy; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Intimacy);
        }

        public int Intimacy
        {
            get { return m_Intimacy; }
            set { m_Intimacy = value; }
        }


        public override object Value
        {
            get { return m_Intimacy; }
            set { m_Intimacy = (int)value; }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardIntimacy, m_Intimacy);
        }
    }

    public class QuestRewardBindMCoin : IQuestReward
    {
        /// <summary>
        /// Only Value exposes this amount; there is no typed property like the other rewards have.
        /// </summary>
        private int m_BindMCoin;

        public QuestRewardBindMCoin()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardBindMCoin();
        }

        public override Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_BindMCoin; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Uses the returning form of ReadInt rather than the ref form the other rewards use;
            // both fill the field from the stream.
            m_BindMCoin = xFs.ReadInt();
        }

        public override object Value
        {
            get { return m_BindMCoin; }
            set { m_BindMCoin = (int)value; }
        }

        public override string GetRewardString()
        {
            // Same formatting pattern as the other amounts, using the bind-coin template.
            return string.Format(CompleteString.Instance.cs_RewardBindMCoin, m_BindMCoin);
        }
    }
}
