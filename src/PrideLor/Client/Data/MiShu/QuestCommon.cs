/*
 * Quest completion targets and quest preconditions are read from an XQFileStream and turned into
 * progress data and text. Each IQuestComplete subclass reads its target in Load and reports a
 * fixed Quest_Complete_Type. In GetCompleteString it looks up the current count on the QuestItem
 * under a key from CompleteString.Instance, then fills a format string with the count and the
 * target. Most subclasses store that looked-up count in a field that GetCompleteCount returns, so
 * GetCompleteString has to run first; the star-show classes look the count up again and clamp it.
 * The condition classes only read their fields, so the stream ends up past each record.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using System;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Completion with a single ushort target, so the target lies between 0 and 65535. Progress is
    /// read under jsonKey_MagicLampGetDust and shown through cs_LanternGetDust.
    /// </summary>
    public class QuestCompleteLanternGetDust : IQuestComplete
    {
        /// <summary>
        /// Required count filled by Load; it stays 0 on an instance that has not been loaded.
        /// </summary>
        private ushort m_Count;
        /// <summary>
        /// Progress value cached by GetCompleteString so that GetCompleteCount can return it
        /// without a lookup of its own.
        /// </summary>
        private int m_CompleteCount;

        public QuestCompleteLanternGetDust()
    : base()
        {
        }

        /// <summary>
        /// Returns a new, unloaded instance typed as IQuestComplete; Load has to run before the
        /// target or the text means anything.
        /// </summary>
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternGetDust();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.LanternGetDust;
            }
        }

        /// <summary>
        /// Reads exactly one ushort. The stream must sit at this completion's field, and whatever
        /// record follows is read from the position right after it.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_Count = xFs.ReadUShort();
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The looked-up count is kept in the field. Until this method has run once,
            // GetCompleteCount on this instance returns 0.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLampGetDust);
            // Argument {0} is the progress and {1} the target, so with a format such as "{0}/{1}",
            // a count of 3 against a target of 10 gives "3/10".
            return string.Format(CompleteString.Instance.cs_LanternGetDust, m_CompleteCount, m_Count);           
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            // The ushort widens to int, so the value keeps its size and sign.
            return m_Count;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            // Ignores item and returns what the last GetCompleteString call stored, whichever item
            // that call received.
            return m_CompleteCount;
        }         
    }

    /// <summary>
    /// Same layout as the dust-gain completion above: one ushort target, progress under
    /// jsonKey_MagicLampCostDust, text from cs_LanternCostDust.
    /// </summary>
    public class QuestCompleteLanternCostDust : IQuestComplete
    {
        /// <summary>
        /// Required amount read by Load, 0 until then.
        /// </summary>
        private ushort m_Count;
        private int m_CompleteCount;

        public QuestCompleteLanternCostDust()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternCostDust();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.LanternCostDust;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort, as in the other lantern completions; the stream layout for this type is
            // that single field.
            m_Count = xFs.ReadUShort();
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Cached here because GetCompleteCount below does no lookup and only returns this
            // field.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLampCostDust);
            return string.Format(CompleteString.Instance.cs_LanternCostDust, m_CompleteCount, m_Count);            
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            // Widened from ushort, so always in the range 0 to 65535.
            return m_Count;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         
    }

    /// <summary>
    /// One ushort target. Progress is read under jsonKey_MagicLampTenChallenge, while the text uses
    /// cs_LanternUseTenTimes.
    /// </summary>
    public class QuestCompleteLanternTenChallenge : IQuestComplete
    {
        private ushort m_Count;
        private int m_CompleteCount;

        public QuestCompleteLanternTenChallenge()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternTenChallenge();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.LanternTenChallenge;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Same single-ushort read as the other lantern completions.
            m_Count = xFs.ReadUShort();
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLampTenChallenge);
            // {0} is the progress just stored and {1} the target read by Load.
            return string.Format(CompleteString.Instance.cs_LanternUseTenTimes, m_CompleteCount, m_Count);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_Count;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            // Returns 0 until GetCompleteString has stored a count on this instance.
            return m_CompleteCount;
        }   
    }

    /// <summary>
    /// The target field is named m_BuyCount but plays the same part as m_Count in the other lantern
    /// classes. Progress comes from jsonKey_MagicLamp_BuyTenChallenge.
    /// </summary>
    public class QuestCompleteLanternBuyTenChallenge : IQuestComplete
    {
        private ushort m_BuyCount;
        private int m_CompleteCount;

        public QuestCompleteLanternBuyTenChallenge()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternBuyTenChallenge();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.LanternBuyTenChallenge;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_BuyCount = xFs.ReadUShort();
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Stored so that GetCompleteCount can return it afterwards.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLamp_BuyTenChallenge);
            // {0} progress, {1} required count, e.g. 1 and 5.
            return string.Format(CompleteString.Instance.cs_LanternBuyTenTimes, m_CompleteCount, m_BuyCount);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_BuyCount;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         
    }

    /// <summary>
    /// One ushort target; progress under jsonKey_MagicLampCostVit, text from cs_LanternCostVit.
    /// </summary>
    public class QuestCompleteLanternCostVit : IQuestComplete
    {
        private ushort m_Count;
        private int m_CompleteCount;

        public QuestCompleteLanternCostVit()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternCostVit();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.LanternCostVit;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Count = xFs.ReadUShort();
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Lookup and caching as in the other lantern completions; GetCompleteCount depends on
            // this call having run.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLampCostVit);
            return string.Format(CompleteString.Instance.cs_LanternCostVit, m_CompleteCount, m_Count);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_Count;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }   
    }

    /// <summary>
    /// Uses a uint target and, unlike the lantern classes, also exposes it through Value so it can
    /// be read or replaced as an object.
    /// </summary>
    public class QuestCompleteFairyLand : IQuestComplete
    {
        /// <summary>
        /// Required completion count; uint, so it can exceed int.MaxValue in the stream.
        /// </summary>
        private uint m_nCompleteTimes;
        private int m_CompleteCount;

        public QuestCompleteFairyLand()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteFairyLand();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_FairyLand;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // ReadUInt with ref writes the value straight into the field.
            xFs.ReadUInt(ref m_nCompleteTimes);
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_FairyLand);
            // {0} progress, {1} required count; the uint target is formatted as an unsigned
            // number.
            return string.Format(CompleteString.Instance.cs_FairyLand, m_CompleteCount, m_nCompleteTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            // The cast to int is unchecked by default, so a target above int.MaxValue comes back
            // negative, e.g. 4294967295 gives -1.
            return (int)m_nCompleteTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }        

        /// <summary>
        /// Value is the target. The getter returns a boxed uint; the setter unboxes, so only a
        /// boxed uint is accepted and a boxed int throws InvalidCastException.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nCompleteTimes;
            }
            set
            {
                m_nCompleteTimes = (uint)value;
            }
        }
    }

    /// <summary>
    /// Same shape as the fairy-land completion: uint target, cached progress under
    /// jsonKey_FairyBuyCount, target also exposed through Value.
    /// </summary>
    public class QuestCompleteFairyBuyCount : IQuestComplete
    {
        private uint m_nMaxBuyCount;
        private int m_CompleteCount;

        public QuestCompleteFairyBuyCount()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteFairyBuyCount();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_FairyBuyCount;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // One uint is read into the target.
            xFs.ReadUInt(ref m_nMaxBuyCount);
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_FairyBuyCount);
            // {0} progress, {1} maximum buy count.
            return string.Format(CompleteString.Instance.cs_FairyBuyCount, m_CompleteCount, m_nMaxBuyCount);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            // The same unchecked uint-to-int cast as the other uint targets, so values above
            // int.MaxValue turn negative.
            return (int)m_nMaxBuyCount;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }     

        public override object Value
        {
            get
            {
                return m_nMaxBuyCount;
            }
            set
            {
                // The setter unboxes, so only a boxed uint is accepted here.
                m_nMaxBuyCount = (uint)value;
            }
        }
    }

    /// <summary>
    /// Holds a single required stage and no cached progress. GetCompleteTarget and GetCompleteCount
    /// are not overridden, so both come from IQuestComplete.
    /// </summary>
    public class QuestCompleteFairyPassStage : IQuestComplete
    {
        private uint m_nStage;

        public QuestCompleteFairyPassStage()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteFairyPassStage();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_FairyPassStage;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads the stage number as a uint.
            xFs.ReadUInt(ref m_nStage);
        }

        public override string GetCompleteString(QuestItem item)
        {
            int CompleteStage = item.GetCompleteCount(CompleteString.Instance.jsonKey_FairyPassStage);
            // The format gets only the stage as argument {0}; no progress value is passed to it.
            return string.Format(CompleteString.Instance.cs_FairyPassStage,m_nStage);           
        }

        public override object Value
        {
            get
            {
                return m_nStage;
            }
            set
            {
                // Only a boxed uint unboxes here; any other boxed type throws.
                m_nStage = (uint)value;
            }
        }
    }

    /// <summary>
    /// uint target with progress cached from jsonKey_DanceGroupMoneyFire; the text comes from
    /// cs_FairyDanceGroupMoneyFire.
    /// </summary>
    public class QuestCompleteDanceGroupMoneyFire : IQuestComplete
    {
        private uint m_nTimes;
        private int m_CompleteCount;

        public QuestCompleteDanceGroupMoneyFire()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupMoneyFire();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_DanceGroupMoneyFire;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // A single uint is the whole payload of this completion in the stream.
            xFs.ReadUInt(ref m_nTimes);
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_DanceGroupMoneyFire);
            // {0} progress, {1} required times.
            return string.Format(CompleteString.Instance.cs_FairyDanceGroupMoneyFire, m_CompleteCount, m_nTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            // Unchecked cast; targets above int.MaxValue read as negative.
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            // Valid only after GetCompleteString has stored a count; otherwise 0 or the value from
            // the last call.
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                m_nTimes = (uint)value;
            }
        }
    }

    /// <summary>
    /// Same structure as the money-fire completion, with progress under jsonKey_DanceGroupMBFire
    /// and text from cs_FairyDanceGroupMBFire.
    /// </summary>
    public class QuestCompleteDanceGroupMBFire : IQuestComplete
    {
        private uint m_nTimes;
        private int m_CompleteCount;

        public QuestCompleteDanceGroupMBFire()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupMBFire();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_DanceGroupMBFire;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nTimes);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Caching step that GetCompleteCount relies on.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_DanceGroupMBFire);
            return string.Format(CompleteString.Instance.cs_FairyDanceGroupMBFire, m_CompleteCount, m_nTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                // Unboxing cast; the object has to be a boxed uint.
                m_nTimes = (uint)value;
            }
        }
    }

    /// <summary>
    /// uint target. Progress comes from CompleteString.Instance.keyCoupleCommonDance rather than a
    /// jsonKey_ member, shown through cs_CoupleCommonRoomDance.
    /// </summary>
    public class QuestCompleteCoupleCommonDance : IQuestComplete
    {
        private uint m_nTimes;
        private int m_CompleteCount;

        public QuestCompleteCoupleCommonDance()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteCoupleCommonDance();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Couple_CommonRoomDance;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nTimes);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Stores the looked-up progress for later GetCompleteCount calls.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.keyCoupleCommonDance);
            // {0} progress, {1} required times.
            return string.Format(CompleteString.Instance.cs_CoupleCommonRoomDance, m_CompleteCount, m_nTimes);       
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                m_nTimes = (uint)value;
            }
        }
    }

    /// <summary>
    /// Same layout as the common-room dance completion; progress under keyCoupleMagicLampDance,
    /// text from cs_CoupleMagicLmapRoomDance.
    /// </summary>
    public class QuestCompleteCoupleMagicLmapRoomDance : IQuestComplete
    {
        private uint m_nTimes;
        private int m_CompleteCount;

        public QuestCompleteCoupleMagicLmapRoomDance()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteCoupleMagicLmapRoomDance();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Couple_MagicLmapRoomDance;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nTimes);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The count is cached, as in the other couple completions.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.keyCoupleMagicLampDance);
            return string.Format(CompleteString.Instance.cs_CoupleMagicLmapRoomDance, m_CompleteCount, m_nTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                // Only a boxed uint can be assigned.
                m_nTimes = (uint)value;
            }
        }
    }


    /// <summary>
    /// uint target with progress under keyCoupleAmuseEffect and text from cs_CoupleAmuseRoomEffect.
    /// </summary>
    public class QuestCompleteCoupleAmuseEffect : IQuestComplete
    {
        private uint m_nTimes;
        private int m_CompleteCount;

        public QuestCompleteCoupleAmuseEffect()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteCoupleAmuseEffect();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Couple_AmuseRoomEffect;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nTimes);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Caches the progress for GetCompleteCount.
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.keyCoupleAmuseEffect);
            return string.Format(CompleteString.Instance.cs_CoupleAmuseRoomEffect, m_CompleteCount, m_nTimes);           
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                // The setter unboxes to uint, so a boxed int throws InvalidCastException.
                m_nTimes = (uint)value;
            }
        }
    }

    /// <summary>
    /// Its progress text combines a horn type label, a keyword tied to the quest and the count
    /// against the target. It has no static Create method.
    /// </summary>
    public class QuestCompleteHornKeyword : IQuestComplete
    {
        /// <summary>
        /// Required times, exposed through Value and returned as the target.
        /// </summary>
        private uint m_nTimes;
        /// <summary>
        /// Horn type read from a ushort; its text form selects the tip that labels the horn in the
        /// progress text.
        /// </summary>
        private QuestHornType m_nHornType;
        /// <summary>
        /// Kept as uint: the int from the lookup is cast to uint on the way in and back to int in
        /// GetCompleteCount, so a negative lookup result wraps and then comes back unchanged.
        /// </summary>
        private uint m_CompleteCount;

        public QuestCompleteHornKeyword()
    : base()
        {
        }

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                m_nTimes = (uint)value;
            }
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_HornKeyword;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Order matters: the uint target comes first in the stream, then the ushort horn type.
            m_nTimes = xFs.ReadUInt();
            // The ushort is cast to the enum without a range check, so an undefined number is kept
            // as it is.
            m_nHornType = (QuestHornType)xFs.ReadUShort();
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = (uint)item.GetCompleteCount(CompleteString.Instance.jsonKey_HornKeywordCount);

            // Keyword text comes from ChatData keyed by the quest id, not from any field here.
            string sContent = ChatData.GetKeyword(item.m_nQuestID);
            // String concatenation calls the enum's ToString, which gives the member name for a
            // defined value and the plain number otherwise; an undefined value 9 gives the key
            // "Quest_cs_Horn_9".
            string strHornType = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Quest_cs_Horn_" + m_nHornType);
            
            // Four arguments: {0} horn type text, {1} keyword, {2} progress, {3} target.
            return string.Format(CompleteString.Instance.cs_HornKeywordCount, strHornType, sContent, m_CompleteCount, m_nTimes);
        }

        public override int GetCompleteCount(QuestItem item)
        {
            // Returns the count cached by GetCompleteString, converted back to int.
            return (int)m_CompleteCount;
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_nTimes;
        }
    }

    /// <summary>
    /// Reads and shows a single uint and looks up no progress; GetCompleteCount and
    /// GetCompleteTarget come from IQuestComplete.
    /// </summary>
    public class QuestCompleteCoupleOnline : IQuestComplete
    {
        private uint m_nTimes;

        public QuestCompleteCoupleOnline()
    : base()
        {
        }

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                m_nTimes = (uint)value;
            }
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Couple_Online;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // One uint is the whole payload of this completion.
            m_nTimes = xFs.ReadUInt();
        }

        public override string GetCompleteString(QuestItem item)
        {            
            // Only the stored value is passed, as {0}; the item argument is not consulted.
            return string.Format(CompleteString.Instance.cs_CoupleOnline, m_nTimes);
        }        
    }

    /// <summary>
    /// Reads a uint count and a ushort level and shows both with the progress. It has no static
    /// Create method.
    /// </summary>
    public class QuestCompleteCommonAnnounce : IQuestComplete
    {
        private uint m_nTimes;
        /// <summary>
        /// Level shown as the third format argument; it plays no part in the target or the count.
        /// </summary>
        private ushort m_nLevel;
        private int m_CompleteCount;

        public QuestCompleteCommonAnnounce()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_StarShow_CommonAnnounce;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nTimes);
            // The level is read after the count, matching the order of the stream.
            xFs.ReadUShort(ref m_nLevel);
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_CommonAnnounce);
            // {0} progress, {1} required times, {2} level.
            return string.Format(CompleteString.Instance.cs_CommonAnnounce, m_CompleteCount, m_nTimes, m_nLevel);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            // Only the count is the target; the level is not compared anywhere here.
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                m_nTimes = (uint)value;
            }
        }        
    }

    /// <summary>
    /// Same layout and reading order as the common announce completion, with progress under
    /// jsonKey_VarietyAnnounce and text from cs_VarietyAnnounce.
    /// </summary>
    public class QuestCompleteVarietyAnnounce : IQuestComplete
    {
        private uint m_nTimes;
        private ushort m_nLevel;
        private int m_CompleteCount;

        public QuestCompleteVarietyAnnounce()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_StarShow_VarietyAnnounce;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nTimes);
            // The ushort level follows the uint count, as in the common announce completion.
            xFs.ReadUShort(ref m_nLevel);
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_VarietyAnnounce);
            // {0} progress, {1} required times, {2} level.
            return string.Format(CompleteString.Instance.cs_VarietyAnnounce, m_CompleteCount, m_nTimes, m_nLevel);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nTimes;
            }
            set
            {
                m_nTimes = (uint)value;
            }
        }
    }   

    /// <summary>
    /// The target is a signed int, so no cast is needed for GetCompleteTarget and negative values
    /// pass through.
    /// </summary>
    public class QuestCompleteAddIntimacy : IQuestComplete
    {
        private int m_nIntimacy;
        private int m_CompleteCount;

        public QuestCompleteAddIntimacy()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_AddIntimacy;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads a signed int into the target.
            xFs.ReadInt(ref m_nIntimacy);
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_AddIntimacy);
            // {0} accumulated progress, {1} target intimacy.
            return string.Format(CompleteString.Instance.cs_AddIntimacy, m_CompleteCount, m_nIntimacy);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_nIntimacy;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         

        public override object Value
        {
            get
            {
                return m_nIntimacy;
            }
            set
            {
                // Unboxes to int, so here a boxed uint throws, the reverse of the uint-based
                // completions.
                m_nIntimacy = (int)value;
            }
        }        
    }    

    /// <summary>
    /// Requires a number of interactions of one kind, where the kind picks a label for the progress
    /// text.
    /// </summary>
    public class QuestCompleteInteractiveAction : IQuestComplete
    {
        private uint m_nTimes;
        /// <summary>
        /// Interaction kind from the stream; values 1 to 4 have a label, see GetDiffString.
        /// </summary>
        private ushort m_InteractiveType;
        private int m_CompleteCount;

        public QuestCompleteInteractiveAction()
    : base()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteInteractiveAction();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_InteractiveAction;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // The type comes before the count in the stream, the opposite order from the announce
            // completions.
            m_InteractiveType = xFs.ReadUShort();
            m_nTimes = xFs.ReadUInt();
        }

        /// <summary>
        /// Value exposes the interaction type, not the required count, and its setter accepts only
        /// a boxed ushort.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_InteractiveType;
            }

            set
            {
                m_InteractiveType = (ushort)value;
            }
        }

		/// <summary>
		/// Maps types 1 to 4 to label strings, e.g. type 2 gives cs_InteractiveFriend. Any other
		/// value, including 0, yields string.Empty, so the label slot in the progress text is
		/// blank.
		/// </summary>
		private string GetDiffString()
		{
			switch (m_InteractiveType)
			{
				case 1:
					return CompleteString.Instance.cs_InteractiveIntimate;
				case 2:
					return CompleteString.Instance.cs_InteractiveFriend;
				case 3:
					return CompleteString.Instance.cs_InteractiveFunny;
				case 4:
					return CompleteString.Instance.cs_InteractiveAll;
				default:
					break;
			}
			return string.Empty;
		}

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_InteractiveAction);
            // {0} type label, {1} progress, {2} required count; the progress is cached for
            // GetCompleteCount.
            return string.Format(CompleteString.Instance.cs_InteractiveAction, GetDiffString(), m_CompleteCount, m_nTimes);           
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_nTimes;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         
    }

    /// <summary>
    /// Star-show completion: the count is looked up on every call instead of relying on a value
    /// cached by another method. It has no static Create method.
    /// </summary>
    public class QuestCompletePraise : IQuestComplete
    {
        /// <summary>
        /// Target read by Load and exposed through Value.
        /// </summary>
        private int m_nRequiredTimes;
        /// <summary>
        /// Last looked-up progress; both GetCompleteCount and GetCompleteString overwrite it.
        /// </summary>
        private int m_nCompleteTimes;

        public QuestCompletePraise()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.EQuest_Complete_StarShow_Praise;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads a signed int; the value is not checked, so negatives are kept.
            m_nRequiredTimes = xFs.ReadInt();
        }

        /// <summary>
        /// The getter returns a boxed int. The setter converts the given value to an int, so a
        /// boxed ushort or int is accepted.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nRequiredTimes;
            }

            set
            {
                m_nRequiredTimes = Convert.ToInt32(value);
            }
        }

        public override int GetCompleteCount(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowPraise);
            // Clamps progress to the target: 7 praises against 5 required returns 5, while 3
            // against 5 returns 3.
            return Math.Min(m_nCompleteTimes, m_nRequiredTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_nRequiredTimes;
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowPraise);         
            // Shows the unclamped count, so the text can read 7 against 5 while GetCompleteCount
            // reports 5.
            return string.Format(CompleteString.Instance.cs_praise, m_nCompleteTimes, m_nRequiredTimes);
        }
    }

    /// <summary>
    /// Same pattern as the praise completion, with progress under jsonKey_StarShowFlowers.
    /// </summary>
    public class QuestCompleteFlowers : IQuestComplete
    {
        private int m_nRequiredTimes;
        private int m_nCompleteTimes;

        public QuestCompleteFlowers()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.EQuest_Complete_StarShow_Flowers;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // One signed int is the required count.
            m_nRequiredTimes = xFs.ReadInt();
        }

        /// <summary>
        /// The setter converts the given value, such as a boxed ushort or int, to the int target.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nRequiredTimes;
            }

            set
            {
                m_nRequiredTimes = Convert.ToInt32(value);
            }
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowFlowers);         
            // Unclamped progress, unlike the value GetCompleteCount returns.
            return string.Format(CompleteString.Instance.cs_flowers, m_nCompleteTimes, m_nRequiredTimes);
        }

        public override int GetCompleteCount(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowFlowers);
            // Fresh lookup, then a clamp to the target; e.g. 12 flowers with 10 required gives 10.
            return Math.Min(m_nCompleteTimes, m_nRequiredTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_nRequiredTimes;
        }         
    }

    /// <summary>
    /// Praise received rather than given; the lookup key is jsonKey_StarShowBePraise and the text
    /// is cs_bePraise.
    /// </summary>
    public class QuestCompleteBePraise : IQuestComplete
    {
        private int m_nRequiredTimes;
        private int m_nCompleteTimes;

        public QuestCompleteBePraise()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.EQuest_Complete_StarShow_BePraise;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Target is a signed int read straight from the stream.
            m_nRequiredTimes = xFs.ReadInt();
        }

        /// <summary>
        /// The setter converts the given value, such as a boxed ushort or int, to an int.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nRequiredTimes;
            }

            set
            {
                m_nRequiredTimes = Convert.ToInt32(value);
            }
        }

        public override int GetCompleteCount(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowBePraise);
            // Never above the target; if the target is negative, the result is that negative
            // target.
            return Math.Min(m_nCompleteTimes, m_nRequiredTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_nRequiredTimes;
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowBePraise);
            // The text shows the raw count, which may exceed the target.
            return string.Format(CompleteString.Instance.cs_bePraise, m_nCompleteTimes, m_nRequiredTimes);
        }     
    }

    /// <summary>
    /// Flowers received; counterpart of the flowers completion using jsonKey_StarShowBeFlowers and
    /// cs_beFlowers.
    /// </summary>
    public class QuestCompleteBeFlowers : IQuestComplete
    {
        private int m_nRequiredTimes;
        private int m_nCompleteTimes;

        public QuestCompleteBeFlowers()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.EQuest_Complete_StarShow_BeFlowers;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nRequiredTimes = xFs.ReadInt();
        }

        /// <summary>
        /// The setter converts the given value, such as a boxed ushort or int, to an int.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nRequiredTimes;
            }

            set
            {
                m_nRequiredTimes = Convert.ToInt32(value);
            }
        }

        public override int GetCompleteCount(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowBeFlowers);
            // Clamped the same way as the other star-show completions: min(count, target).
            return Math.Min(m_nCompleteTimes, m_nRequiredTimes);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_nRequiredTimes;
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_nCompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_StarShowBeFlowers);
            // Raw count and target for the text, without clamping.
            return string.Format(CompleteString.Instance.cs_beFlowers, m_nCompleteTimes, m_nRequiredTimes);
        }
    }

    /// <summary>
    /// Holds one ushort and no progress text; GetCompleteString, GetCompleteTarget and
    /// GetCompleteCount all come from IQuestComplete.
    /// </summary>
    public class QuestCompleteDoCallNum : IQuestComplete
    {
        private ushort m_DoCallNum;

        public QuestCompleteDoCallNum()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.EQuest_Complete_DoCallNum;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // The ushort is read through a ref parameter straight into the field.
            xFs.ReadUShort(ref m_DoCallNum);
        }

        /// <summary>
        /// Typed access to the same field that Value exposes as an object.
        /// </summary>
        public ushort DoCallNum
        {
            get
            {
                return m_DoCallNum;
            }
            set
            {
                m_DoCallNum = value;
            }
        }

        public override object Value
        {
            get
            {
                return m_DoCallNum;
            }

            set
            {
                // Unboxing cast, so only a boxed ushort is accepted.
                m_DoCallNum = (ushort)value;
            }
        }
    }

    /// <summary>
    /// ushort target with progress under jsonKey_HasChildNum, shown through cs_HasChildNum.
    /// </summary>
    public class QuestCompleteHasChild : IQuestComplete
    {
        private ushort m_HasChild;
        private int m_CompleteCount;

        public QuestCompleteHasChild()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.EQuest_Complete_HasChild;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort, so the required number lies between 0 and 65535.
            m_HasChild = xFs.ReadUShort();
        }

        public override object Value
        {
            get
            {
                return m_HasChild;
            }
            set
            {
                // The setter needs a boxed ushort; a boxed int throws.
                m_HasChild = (ushort)value;
            }
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_HasChildNum);
            // {0} progress, {1} required number; the count is cached for GetCompleteCount.
            return string.Format(CompleteString.Instance.cs_HasChildNum, m_CompleteCount, m_HasChild);          
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_HasChild;
        }

        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }         
    }

    /// <summary>
    /// Keeps its target as an int converted from a uint in the stream, and exposes progress rather
    /// than the target through Value.
    /// </summary>
    public class QuestCompleteLWStarPrivilege : IQuestComplete
    {
        /// <summary>
        /// Required times from Load, stored as int after the cast.
        /// </summary>
        private int m_TargetTimes; 
        /// <summary>
        /// Progress; written by GetCompleteString and by the Value setter.
        /// </summary>
        private int m_CompleteTimes;

        public QuestCompleteLWStarPrivilege()
    : base()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.EQuest_Complete_LWStarPrivilege;
            }
        }

		public override void Load(XQFileStream xFs)
        {
            // Read as uint and cast to int; in the default unchecked context 4294967295 becomes
            // -1.
            m_TargetTimes = (int)xFs.ReadUInt();
        }

        /// <summary>
        /// Unlike most classes here, Value reads and writes the progress field, not the target. The
        /// next GetCompleteString call overwrites whatever was set.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_CompleteTimes;
            }
            set
            {
                m_CompleteTimes = (int)value;
            }
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_TargetTimes;
        }

        public override int GetCompleteCount(QuestItem item) 
        {
            // Returns whichever came last: a Value assignment or the count stored by
            // GetCompleteString.
            return m_CompleteTimes;
        }

        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteTimes = item.GetCompleteCount(CompleteString.Instance.jsonKey_LWStarPrivilege);
            // {0} progress, {1} target.
            return string.Format(CompleteString.Instance.cs_LWStarPrivilege, m_CompleteTimes, m_TargetTimes);
        }
    }

    /// <summary>
    /// Base for quest preconditions: reports Quest_Condition_None and reads nothing unless a
    /// subclass overrides these members. The protected constructor means only subclasses create
    /// instances.
    /// </summary>
    public abstract class IQuestCondition
    {
        protected IQuestCondition()
        {
        }

        public virtual Quest_Condition_Type ConditionType
        {
            get
            {
                return Quest_Condition_Type.Quest_Condition_None;
            }
        }

        /// <summary>
        /// The empty default lets a condition with no payload consume no stream data.
        /// </summary>
        public virtual void Load(XQFileStream xFs)
        {
        }
    }

    /// <summary>
    /// Item-list condition shared by the obtain-item and use-item conditions. It does not override
    /// ConditionType, so an instance of this class itself reports Quest_Condition_None.
    /// </summary>
    public class QuestConditionItemBase : IQuestCondition
    {
        public QuestConditionItemBase()
    : base()
        {
        }

        public override void Load(XQFileStream xFs)
        {
            // Count prefix; 0 means the loop body never runs and nothing more is read.
            ushort count = xFs.ReadUShort();
            for (ushort i = 0; i < count; ++i)
            {
                // Each entry is built by the factory as a Quest_Condition_Item and loads its own
                // fields from the same stream, so after the loop the stream sits past all entries.
                IQuestCondition item = QuestConditionFactory.Instance.Create(Quest_Condition_Type.Quest_Condition_Item);
                item.Load(xFs);
            }
        }
    }

    /// <summary>
    /// Inherits the item-list Load; only the type it reports separates it from
    /// QuestConditionUseItem.
    /// </summary>
    public class QuestConditionObtainItem : QuestConditionItemBase
    {
        public QuestConditionObtainItem()
    : base()
        {
        }

        public override Quest_Condition_Type ConditionType
        {
            get
            {
                return Quest_Condition_Type.Quest_Condition_ObtainItem;
            }
        }

        /// <summary>
        /// Returns a fresh instance typed as IQuestCondition, ready for Load.
        /// </summary>
        public static IQuestCondition Create()
        {
            return new QuestConditionObtainItem();
        }
    }

    /// <summary>
    /// Same stream layout as QuestConditionObtainItem; it reports Quest_Condition_UseItem.
    /// </summary>
    public class QuestConditionUseItem : QuestConditionItemBase
    {
        public QuestConditionUseItem()
    : base()
        {
        }

        public override Quest_Condition_Type ConditionType
        {
            get
            {
                return Quest_Condition_Type.Quest_Condition_UseItem;
            }
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionUseItem();
        }
    }

    /// <summary>
    /// Minimum-level condition whose Load consumes one ushort so the stream advances past its
    /// field.
    /// </summary>
    public class QuestConditionLevelMin : IQuestCondition
    {
        public QuestConditionLevelMin()
    : base()
        {
        }

        public override Quest_Condition_Type ConditionType
        {
            get
            {
                return Quest_Condition_Type.Quest_Condition_LevelMin;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes the ushort so the next record is read from the right place.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLevelMin();
        }
    }

    /// <summary>
    /// Same layout as the minimum-level condition: one ushort in the stream, reported as
    /// Quest_Condition_VipLevel.
    /// </summary>
    public class QuestConditionVipLevel : IQuestCondition
    {
        public QuestConditionVipLevel()
    : base()
        {
        }

        public override Quest_Condition_Type ConditionType
        {
            get
            {
                return Quest_Condition_Type.Quest_Condition_VipLevel;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads past the ushort field, keeping the stream aligned for what follows.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionVipLevel();
        }
    }
}
