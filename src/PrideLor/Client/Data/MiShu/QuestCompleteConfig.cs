/*
 * Defines quest completion conditions: each class reads its own parameters from an XQFileStream in
 * Load and builds display text from a format string held by CompleteString.Instance. The static
 * Create methods each return a fresh instance, and CompleteMusicInfo.Load obtains conditions by
 * type code through QuestCompleteFactory. Counted conditions take the player's current count from
 * the QuestItem, either by parsing its JSON progress string or by calling item.GetCompleteCount
 * with a key, and cache that count in m_CompleteCount. GetCompleteCount only returns that cache,
 * so GetCompleteString must run for the same item first. QuestCompleteUseMusic nests one
 * CompleteMusicInfo per music ID, and each of those holds its own conditions keyed by type. Most
 * music conditions also expose their single parameter as a boxed object through Value.
 */
using PrideLor.Client.Common;
using System;
using System.Collections.Generic;
using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Counted condition: the target comes from the data stream and the current count comes from
    /// the item's JSON progress.
    /// </summary>
    public class QuestCompleteClothEffectLevelUp : IQuestComplete
    {
        /// <summary>
        /// Target count set by Load; GetCompleteTarget returns it cast to int.
        /// </summary>
        private UInt32 m_Num = 0;
        /// <summary>
        /// Progress cached by GetCompleteString and returned by GetCompleteCount; it stays 0 until
        /// a progress value is found.
        /// </summary>
        private Int32 m_CompleteCount = 0;

        /// <summary>
        /// Returns a new instance on each call, so every loaded condition keeps its own target and
        /// cached count.
        /// </summary>
        public static IQuestComplete Create()
        {
            return new QuestCompleteClothEffectLevelUp();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_ClothEffectLevelUp; }
        }

        /// <summary>
        /// Reads one unsigned integer as the target. Reads consume the stream in order, so this
        /// must match the data layout or later entries read the wrong bytes.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_Num = xFs.ReadUInt();
        }
        /// <summary>
        /// Takes the current count from the progress JSON under this condition's key, stores it in
        /// m_CompleteCount, and formats it with the target.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            // If the parsed root is not a JSON object, the as-cast gives null and the cached count
            // is left unchanged.
            JsonNode_Object itemJson = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
            if (itemJson != null)
            {
                String key = CompleteString.Instance.jsonKey_ClothEffectLevelUp;
                // When the key is absent, m_CompleteCount keeps the value from an earlier call, or
                // 0 if no earlier call found one.
                if (itemJson.ContainsKey(key))
                {
                    // A value under the key that is not a number, such as a string, fails the
                    // as-cast and is ignored like a missing key.
                    JsonNode_ValueNumber numValue = itemJson[key] as JsonNode_ValueNumber;
                    if (numValue != null)
                    {
                        // Uses JsonNode_ValueNumber's explicit conversion to int.
                        m_CompleteCount = (int)numValue;
                    }
                }
            }
            // Passes the current count as argument 0 and the target as argument 1. For example,
            // progress {key: 3} and m_Num 10 give the arguments (3, 10).
            return String.Format(CompleteString.Instance.cs_ClothEffectLevelUp, m_CompleteCount, m_Num);
        }

        /// <summary>
        /// Ignores item and returns the loaded target.
        /// </summary>
        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_Num;
        }
        /// <summary>
        /// Returns the count cached by the last GetCompleteString call, for whichever item that
        /// was. Call GetCompleteString for this item first.
        /// </summary>
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    };
    /// <summary>
    /// Same counted pattern as the cloth-effect condition, but it reads the count under the
    /// MagicArrayGold key and uses its own format string.
    /// </summary>
    public class QuestCompleteMagicArrayGold : IQuestComplete
    {
        private UInt32 m_Num = 0;
        private Int32 m_CompleteCount = 0;        

        public static IQuestComplete Create()
        {
            return new QuestCompleteMagicArrayGold();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_MagicArrayGold; }
        }

        /// <summary>
        /// Reads the target as one unsigned integer.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_Num = xFs.ReadUInt();
        }
        /// <summary>
        /// Same flow as the cloth-effect version. A missing key or a non-object root leaves the
        /// previous cached count in place.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            JsonNode_Object itemJson = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
            if (itemJson != null)
            {
                String key = CompleteString.Instance.jsonKey_MagicArrayGold;
                if (itemJson.ContainsKey(key))
                {
                    JsonNode_ValueNumber numValue = itemJson[key] as JsonNode_ValueNumber;
                    if (numValue != null)
                    {
                        m_CompleteCount = (int)numValue;
                    }
                }
            }
            return String.Format(CompleteString.Instance.cs_MagicArrayGold, m_CompleteCount, m_Num);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_Num;
        }
        /// <summary>
        /// Valid only after GetCompleteString has run for the item in question.
        /// </summary>
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    };
    /// <summary>
    /// Counted condition for the MCoin key. Unlike the gold variant, it resets the count to 0 when
    /// the progress root is not a JSON object.
    /// </summary>
    public class QuestCompleteMagicArrayMCoin : IQuestComplete
    {
        private UInt32 m_Num = 0;
        private Int32 m_CompleteCount = 0;

        public static IQuestComplete Create()
        {
            return new QuestCompleteMagicArrayMCoin();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_MagicArrayMCoin; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Num = xFs.ReadUInt();
        }
        /// <summary>
        /// Parses progress, updates the cached count, and formats the count with the target. A
        /// missing key still keeps the previous count.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            JsonNode_Object itemJson = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
            if (itemJson != null)
            {
                String key = CompleteString.Instance.jsonKey_MagicArrayMCoin;
                if (itemJson.ContainsKey(key))
                {
                    JsonNode_ValueNumber numValue = itemJson[key] as JsonNode_ValueNumber;
                    if (numValue != null)
                    {
                        m_CompleteCount = (int)numValue;
                    }
                }
            }
            else
            {
                // Only a non-object root clears the count; an object without the key does not.
                m_CompleteCount = 0;
            }
            
            return String.Format(CompleteString.Instance.cs_MagicArrayMCoin, m_CompleteCount, m_Num);
        }
        
        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_Num;
        }
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    };
    /// <summary>
    /// Condition holding one component ID read from the stream. It has no progress count.
    /// </summary>
    public class QuestCompleteOpenComponent : IQuestComplete
    {
        private UInt32 m_ComponentID = 0;

        public static IQuestComplete Create()
        {
            return new QuestCompleteOpenComponent();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_OpenComponent; }
        }

        /// <summary>
        /// Reads the component ID as one unsigned integer.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_ComponentID = xFs.ReadUInt();
        }
        /// <summary>
        /// The getter boxes a UInt32, and the setter converts the given value to a UInt32, so a
        /// boxed UInt16 or UInt32 is accepted.
        /// </summary>
        public override object Value
        {
            get { return m_ComponentID; }
            set { m_ComponentID = Convert.ToUInt32(value); }
        }

        /// <summary>
        /// Typed access to the same field that Value boxes.
        /// </summary>
        public UInt32 ComponentID
        {
            get { return m_ComponentID; }
            set { m_ComponentID = value; }
        }

        /// <summary>
        /// Always returns an empty string, so the formatted text shows nothing at this argument.
        /// </summary>
        public String GetComponentString()
        {
            return String.Empty;
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The component name is argument 0 of the format string.
            return String.Format(CompleteString.Instance.cs_OpenComponent, GetComponentString());
        }

    }
    /// <summary>
    /// Condition built from a list of per-music requirement records, keyed by music ID.
    /// </summary>
    public class QuestCompleteUseMusic : IQuestComplete
    {
        /// <summary>
        /// Holds at most one record per music ID. The first record read for an ID is kept.
        /// </summary>
        private Dictionary<UInt16, CompleteMusicInfo> m_MusicList = new Dictionary<UInt16, CompleteMusicInfo>();

        public static IQuestComplete Create()
        {
            return new QuestCompleteUseMusic();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseMusic; }
        }

        /// <summary>
        /// Reads a ushort count, then that many CompleteMusicInfo records, back to back.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            UInt16 musicCount = xFs.ReadUShort();
            for (UInt16 i=0; i<musicCount; ++i)
            {
                CompleteMusicInfo info = new CompleteMusicInfo();
                // The record is fully loaded before the duplicate check, so the stream position
                // stays correct even when the record is then discarded.
                info.Load(xFs);
                // For example, IDs 5, 7, 5 leave entries 5 and 7; the second 5 is logged and
                // dropped.
                if (!m_MusicList.ContainsKey(info.MusicID))
                {
                    m_MusicList.Add(info.MusicID, info);
                }
                else
                {
                    UnityEngine.Debug.LogError("QuestCompleteUseMusic SameKey,id is : " + info.MusicID);
                }
            }
        }
        /// <summary>
        /// Returns the live dictionary, so changes made by callers alter this condition.
        /// </summary>
        public Dictionary<UInt16, CompleteMusicInfo> MusicList
        {
            get { return m_MusicList; }
        }

    }

    /// <summary>
    /// One music requirement: a music ID, a required count, and a set of nested conditions keyed by
    /// type.
    /// </summary>
    public class CompleteMusicInfo
    {
        private UInt16 m_MusicID = 0;
        private UInt16 m_Count = 0;
        /// <summary>
        /// Nested conditions keyed by type, so a record holds at most one condition of each type.
        /// </summary>
        private Dictionary<Quest_Complete_Type, IQuestComplete> m_MusicQuest = new Dictionary<Quest_Complete_Type, IQuestComplete>();

        public Dictionary<Quest_Complete_Type, IQuestComplete> MusicQuest
        {
            get { return m_MusicQuest; }
        }

        public UInt16 MusicID
        {
            get { return m_MusicID; }
            set { m_MusicID = value; }
        }

        public UInt16 CompleteCount
        {
            get { return m_Count; }
            set { m_Count = value; }
        }
        /// <summary>
        /// Reads the music ID, the required count and the number of nested entries as ushorts, then
        /// each entry as a type code followed by that type's own payload.
        /// </summary>
        public void Load(XQFileStream xFs)
        {
            m_MusicID = xFs.ReadUShort();
            m_Count = xFs.ReadUShort();
            UInt16 count = xFs.ReadUShort();
            for (UInt16 i=0; i<count; ++i)
            {
                // The type code is stored as a ushort and cast to the enum without a range check.
                Quest_Complete_Type type = (Quest_Complete_Type)xFs.ReadUShort();
                // The factory creates a fresh condition for the code, and that condition reads its
                // own payload next.
                IQuestComplete pass = QuestCompleteFactory.Instance.Create(type);
                // When the factory returns null, the entry's payload is not read and nothing is
                // stored.
                if (null != pass)
                {
                    pass.Load(xFs);
                    // Dictionary.Add throws ArgumentException if one record lists the same type
                    // twice, unlike the logged skip used for music IDs above.
                    m_MusicQuest.Add(type, pass);
                }
            }
        }
    }
    /// <summary>
    /// Music condition holding a scene ID. SceneID and Value both read and write the same field.
    /// </summary>
    public class MusicCompleteScene : IQuestComplete
    {
        private UInt16 m_SceneID;

        public static IQuestComplete Create()
        {
            return new MusicCompleteScene();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Scene; }
        }

        /// <summary>
        /// Reads the scene ID as one ushort.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_SceneID = xFs.ReadUShort();
        }

        public UInt16 SceneID
        {
            get { return m_SceneID; }
            set { m_SceneID = value; }
        }

        /// <summary>
        /// The getter boxes a UInt16, and the setter unboxes, so it accepts only a boxed UInt16. A
        /// boxed int, for example, throws InvalidCastException.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_SceneID;
            }
            set
            {
                m_SceneID = (UInt16)value;
            }
        }
    }
    /// <summary>
    /// Music condition holding a difficulty code, shown as a localized level name.
    /// </summary>
    public class MusicCompleteDiff : IQuestComplete
    {
        private UInt16 m_Diff = 0;

        public static IQuestComplete Create()
        {
            return new MusicCompleteDiff();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Diff; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Diff = xFs.ReadUShort();
        }

        /// <summary>
        /// Read-only here; the Value setter is the only way to change the difficulty after Load.
        /// </summary>
        public UInt16 Diff
        {
            get { return m_Diff; }
            
        }
        /// <summary>
        /// The setter unboxes, so it needs a boxed UInt16.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Diff;
            }
            set
            {
                m_Diff = (UInt16)value;
            }
        }
        /// <summary>
        /// Maps the difficulty code to a level name. For example, the code equal to SongLevel.Hard
        /// gives cs_LevelHard.
        /// </summary>
        private String GetDiffString()
        {
            switch (m_Diff)
            {
                case (ushort)SongLevel.Easy:
                    return CompleteString.Instance.cs_LevelEasy;
                case (ushort)SongLevel.Normal:
                    return CompleteString.Instance.cs_LevelNormal;
                case (ushort)SongLevel.Hard:
                    return CompleteString.Instance.cs_LevelHard;
                // Codes other than Easy, Normal and Hard fall through to an empty string.
                default:
                    {
                        
                    }break;
            }
            return String.Empty;
        }
        override public string GetCompleteString(QuestItem item)
        {
            // The level name is argument 0. An unmapped code leaves that position empty.
            return String.Format(CompleteString.Instance.cs_MusicDiff, GetDiffString());
        }

    }
    /// <summary>
    /// Music condition for a required player count in the scene.
    /// </summary>
    public class MusicCompleteSceneHuman : IQuestComplete
    {
        private UInt16 m_Count = 0;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteSceneHuman();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_SceneHuman; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads the count as one ushort.
            m_Count = xFs.ReadUShort();
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The count is argument 0.
            return String.Format(CompleteString.Instance.cs_MusicPlayerCount, m_Count);
        }

        /// <summary>
        /// The setter unboxes, so it needs a boxed UInt16.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Count;
            }

            set
            {
                m_Count = (UInt16)value;
            }
        }
    }

    /// <summary>
    /// Music condition for a required friend count in the scene.
    /// </summary>
    public class MusicCompleteSceneFriend : IQuestComplete
    {
        private UInt16 m_Count = 0;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteSceneFriend();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_SceneFriend; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Uses the ref overload, which writes the read value straight into the field.
            xFs.ReadUShort(ref m_Count);
        }

        override public string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_MusicFriendCount, m_Count);
        }

        /// <summary>
        /// The setter accepts only a boxed UInt16.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Count;
            }

            set
            {
                m_Count = (UInt16)value;
            }
        }
    }

    /// <summary>
    /// Music condition flag for having a lover. The text does not depend on the flag.
    /// </summary>
    public class MusicCompleteHasLover : IQuestComplete
    {
        private bool m_bHasLover = false;

        public static IQuestComplete Create()
        {
            return new MusicCompleteHasLover();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_HasLover; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads the flag through the ref overload.
            xFs.ReadBool(ref m_bHasLover);
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The format gets no arguments, so the text must have no placeholders; a {0} would
            // throw FormatException.
            return String.Format(CompleteString.Instance.cs_MusicHasLover);
        }

        public bool HasLover
        {
            get { return m_bHasLover; }
            set { m_bHasLover = value; }
        }

        /// <summary>
        /// The setter unboxes, so it needs a boxed bool.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_bHasLover;
            }

            set
            {
                m_bHasLover = (bool)value;
            }
        }
    }

    /// <summary>
    /// Music condition for a required dance group count.
    /// </summary>
    public class MusicCompleteDanceGroup : IQuestComplete
    {
        private UInt16 m_Count = 0;

        public static IQuestComplete Create()
        {
            return new MusicCompleteDanceGroup();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_DanceGroup; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Count = xFs.ReadUShort();
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The count is argument 0.
            return String.Format(CompleteString.Instance.cs_MusicGroupCount, m_Count);
        }

        /// <summary>
        /// The setter accepts only a boxed UInt16.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Count;
            }

            set
            {
                m_Count = (UInt16)value;
            }
        }
    }

    /// <summary>
    /// Music condition holding a rank stored as a single byte.
    /// </summary>
    public class MusicCompleteRank : IQuestComplete
    {
        private byte m_Rank = 0;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteRank();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Rank; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads one byte, unlike the ushort fields of the neighbouring conditions.
            m_Rank = xFs.ReadByte();
        }

        override public string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_MusicRank, m_Rank);
        }

        /// <summary>
        /// The setter unboxes to byte, so a boxed int or ushort throws InvalidCastException.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Rank;
            }

            set
            {
                m_Rank = (byte)value;
            }
        }
    }

    /// <summary>
    /// Music condition holding an evaluation grade code, shown as a RoomDanceGrade name.
    /// </summary>
    public class MusicCompleteEvalLevel : IQuestComplete
    {
        private UInt16 m_Level = 0;

        public static IQuestComplete Create()
        {
            return new MusicCompleteEvalLevel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_EvalLevel; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Level = xFs.ReadUShort();
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The cast does not check that the value is defined. ToString gives the member name,
            // or just the digits for a code with no member.
            RoomDanceGrade grade = (RoomDanceGrade)m_Level;
            return String.Format(CompleteString.Instance.cs_MusicEvalLevel, grade.ToString());
        }

        public UInt16 Level
        {
            get { return m_Level; }
            set { m_Level = value; }
        }

        /// <summary>
        /// The setter accepts only a boxed UInt16.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Level;
            }

            set
            {
                m_Level = (UInt16)value;
            }
        }
    }
    /// <summary>
    /// Music condition flag for free mode. The text is the same whatever the flag holds.
    /// </summary>
    public class MusicCompleteFree : IQuestComplete
    {
        private bool m_bFree = false;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteFree();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Free; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_bFree);
        }

        override public string GetCompleteString(QuestItem item)
        {
            // Returned as-is without String.Format, so braces in this text are not treated as
            // escapes.
            return CompleteString.Instance.cs_MusicFree;
        }

        public bool Free
        {
            get { return m_bFree; }
            set { m_bFree = value; }
        }

        public override object Value
        {
            get
            {
                return m_bFree;
            }

            set
            {
                m_bFree = (bool)value;
            }
        }
    }

    /// <summary>
    /// Music condition flag for team play. Like the free-mode condition, its text ignores the flag.
    /// </summary>
    public class MusicCompleteTeam : IQuestComplete
    {
        private bool m_bTeam = false;

        public static IQuestComplete Create()
        {
            return new MusicCompleteTeam();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Team; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_bTeam);
        }

        override public string GetCompleteString(QuestItem item)
        {
            return CompleteString.Instance.cs_MusicTeam;
        }

        public bool Team
        {
            get { return m_bTeam; }
            set { m_bTeam = value; }
        }

        /// <summary>
        /// The setter needs a boxed bool.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_bTeam;
            }

            set
            {
                m_bTeam = (bool)value;
            }
        }
    }

    /// <summary>
    /// Music condition holding a required score as an unsigned 32-bit value.
    /// </summary>
    public class MusicCompleteScore : IQuestComplete
    {
        private UInt32 m_nScore = 0;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteScore();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Score; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nScore = xFs.ReadUInt();
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The score is argument 0.
            return String.Format(CompleteString.Instance.cs_MusicScore, m_nScore);
        }

        /// <summary>
        /// The setter unboxes to UInt32, so a boxed int score throws InvalidCastException.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nScore;
            }

            set
            {
                m_nScore = (UInt32)value;
            }
        }
    }

    /// <summary>
    /// Music condition holding a perfect count, stored as a signed int, unlike the ushort counts
    /// around it.
    /// </summary>
    public class MusicCompletePerfect : IQuestComplete
    {
        private int m_Perfect = 0;

        
        public static IQuestComplete Create()
        {
            return new MusicCompletePerfect();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Perfect; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads a signed int, so the data layout must hold a field of that width here.
            m_Perfect = xFs.ReadInt();
        }

        override public string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_MusicPerfect, m_Perfect);
        }

        /// <summary>
        /// The setter needs a boxed int.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Perfect;
            }

            set
            {
                m_Perfect = (int)value;
            }
        }
    }

    /// <summary>
    /// Music condition holding a required consecutive-perfect count.
    /// </summary>
    public class MusicCompleteConPerfect : IQuestComplete
    {
        private UInt16 m_ConPerfect = 0;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteConPerfect();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_ConPerfect; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads the count as one ushort.
            m_ConPerfect = xFs.ReadUShort();
        }

        override public string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_MusicConPerfect, m_ConPerfect);
        }

        /// <summary>
        /// The setter accepts only a boxed UInt16.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_ConPerfect;
            }

            set
            {
                m_ConPerfect = (UInt16)value;
            }
        }
    }
    /// <summary>
    /// Music condition holding a required combo count.
    /// </summary>
    public class MusicCompleteCombo : IQuestComplete
    {
        private UInt16 m_nCombo = 0;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteCombo();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Combo; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nCombo = xFs.ReadUShort();
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The combo is argument 0.
            return String.Format(CompleteString.Instance.cs_MusicCombo, m_nCombo);
        }

        public override object Value
        {
            get
            {
                return m_nCombo;
            }

            set
            {
                m_nCombo = (UInt16)value;
            }
        }
    }
    /// <summary>
    /// Music condition holding a miss limit.
    /// </summary>
    public class MusicCompleteMissMax : IQuestComplete
    {
        private UInt16 m_MissMax = 0;
        
        public static IQuestComplete Create()
        {
            return new MusicCompleteMissMax();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_MissMax; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_MissMax = xFs.ReadUShort();
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The limit is argument 0.
            return String.Format(CompleteString.Instance.cs_MusicMissMax, m_MissMax);
        }

        public override object Value
        {
            get
            {
                return m_MissMax;
            }

            set
            {
                m_MissMax = (UInt16)value;
            }
        }
    }
    /// <summary>
    /// Music condition holding a song mode code, shown as a localized mode name.
    /// </summary>
    public class MusicCompleteModel : IQuestComplete
    {
        private UInt16 m_Model = 0;

        public static IQuestComplete Create()
        {
            return new MusicCompleteModel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Model; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Model = xFs.ReadUShort();
        }

        /// <summary>
        /// The setter accepts only a boxed UInt16. The Model property writes the same field without
        /// boxing.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_Model;
            }

            set
            {
                m_Model = (UInt16)value;
            }
        }

        public UInt16 Model
        {
            get { return m_Model; }
            set { m_Model = value; }
        }

        /// <summary>
        /// Maps the mode code to a mode name. For example, the code of SongMode.Osu gives
        /// cs_OsuMode.
        /// </summary>
        private String GetModelString()
        {
            // The ushort is cast to SongMode unchecked. Codes with no case below reach the default
            // and give an empty name.
            switch ((SongMode)m_Model)
            {
                case SongMode.Taiko:
                    return CompleteString.Instance.cs_TaikoMode;
                case SongMode.Tradition:
                    return CompleteString.Instance.cs_TraditionMode;
                case SongMode.Osu:
                    return CompleteString.Instance.cs_OsuMode;
                case SongMode.HeartBeat:
                    return CompleteString.Instance.cs_HeartBeatMode;
                case SongMode.Audition:
                    return CompleteString.Instance.cs_Audition;
                case SongMode.SuperTaiko:
                    return CompleteString.Instance.cs_SuperTaiko;
                case SongMode.SuperTradition:
                    return CompleteString.Instance.cs_SuperTradition;
                case SongMode.SuperOsu:
                    return CompleteString.Instance.cs_SuperOsu;
                case SongMode.SuperAudition:
                    return CompleteString.Instance.cs_SuperAudition;
                case SongMode.Rhythm:
                    return CompleteString.Instance.cs_RhythmMode;
                default:
                    return String.Empty;
            }
        }

        override public string GetCompleteString(QuestItem item)
        {
            // The mode name is argument 0 and is empty for unmapped codes.
            return String.Format(CompleteString.Instance.cs_MusicModel,GetModelString());
        }
    }
    /// <summary>
    /// Music condition holding an unsigned 32-bit score shown with the cs_MusicAbit format.
    /// </summary>
    public class MusicCompleteAbit : IQuestComplete
    {
        private UInt32 m_nScore = 0;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Abit; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads the score as one unsigned integer.
            m_nScore = xFs.ReadUInt();
        }

        override public string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_MusicAbit, m_nScore);
        }

        /// <summary>
        /// The setter needs a boxed UInt32.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nScore;
            }

            set
            {
                m_nScore = (UInt32)value;
            }
        }
    }
    /// <summary>
    /// Music condition holding an unsigned 32-bit score shown with the cs_MusicTenBit format.
    /// </summary>
    public class MusicCompleteTenBit : IQuestComplete
    {
        private UInt32 m_nScore = 0;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_TenBit; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads the score as one unsigned integer.
            m_nScore = xFs.ReadUInt();
        }

        override public string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_MusicTenBit, m_nScore);
        }

        /// <summary>
        /// The setter needs a boxed UInt32.
        /// </summary>
        public override object Value
        {
            get
            {
                return m_nScore;
            }

            set
            {
                m_nScore = (UInt32)value;
            }
        }
    }

    /// <summary>
    /// Counted condition whose current count is passed in by the caller through
    /// GetCompleteStringEx, not read from the item.
    /// </summary>
    public class QuestCompleteFashionValue : IQuestComplete
    {
        /// <summary>
        /// Target read as a ushort by Load and returned by GetCompleteTarget.
        /// </summary>
        private UInt16 m_Count = 0;
        /// <summary>
        /// Set only by GetCompleteStringEx; it stays 0 until that method is called.
        /// </summary>
        private Int32 m_CompleteCount = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompleteFashionValue();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.FashionValue; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Count = xFs.ReadUShort();
        }
        /// <summary>
        /// Caches the given count and formats it with the target. For example, 40 with a target of
        /// 100 gives the arguments (40, 100), and GetCompleteCount then returns 40.
        /// </summary>
        public string GetCompleteStringEx(uint completeCount)
        {
            m_CompleteCount = (int)completeCount;
            return String.Format(CompleteString.Instance.cs_FashionValueCount, completeCount, m_Count);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_Count;
        }
        /// <summary>
        /// Returns the count last passed to GetCompleteStringEx, whatever item is given.
        /// </summary>
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    }

    /// <summary>
    /// Condition holding a required player count for the lantern challenge.
    /// </summary>
    public class QuestCompleteLanternChallenge : IQuestComplete
    {
        private UInt16 m_PlayerCount = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternChallenge();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternChallenge; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_PlayerCount = xFs.ReadUShort();
        }
        public override string GetCompleteString(QuestItem item)
        {
            // The player count is argument 0.
            return String.Format(CompleteString.Instance.cs_LanternChallenge, m_PlayerCount);
        }
    }

    /// <summary>
    /// Counted condition whose current count comes from the item through the buy-vit key.
    /// </summary>
    public class QuestCompleteLanternBuyVit : IQuestComplete
    {
        private UInt16 m_Count = 0;
        private Int32 m_CompleteCount = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternBuyVit();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternBuyVit; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Count = xFs.ReadUShort();
        }
        /// <summary>
        /// Gets the count from item.GetCompleteCount, caches it, and formats it with the target as
        /// arguments 0 and 1.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLamp_BuyVit);
            return String.Format(CompleteString.Instance.cs_LanternBuyVit, m_CompleteCount, m_Count);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_Count;
        }
        /// <summary>
        /// Returns the count cached by the last GetCompleteString call, so call that method first
        /// for this item.
        /// </summary>
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    }

    /// <summary>
    /// Condition holding a cloth index for unlocking the shop. The index is shown in the text as a
    /// raw number.
    /// </summary>
    public class QuestCompleteLanternUnlockShop : IQuestComplete
    {
        private UInt16 m_ClothIndex = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternUnlockShop();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternUnlockShop; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads the index as one ushort.
            m_ClothIndex = xFs.ReadUShort();
        }
        public override string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_UnlockShop, m_ClothIndex);
        }
    }

    /// <summary>
    /// Condition naming a chapter and level to pass. Both are shown in the text.
    /// </summary>
    public class QuestCompletePassMainlineParlose : IQuestComplete
    {
        private UInt16 m_Chapter = 0;
        private UInt16 m_LevelIndex = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompletePassMainlineParlose();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PassMainlineParlose; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The chapter is read before the level index, so they are arguments 0 and 1 in that
            // order.
            m_Chapter = xFs.ReadUShort();
            m_LevelIndex = xFs.ReadUShort();
        }
        public override string GetCompleteString(QuestItem item)
        {
            return String.Format(CompleteString.Instance.cs_PassMainlineParlose, m_Chapter, m_LevelIndex);
        }
    }

    /// <summary>
    /// Counted condition whose play count comes from the item through the mainline key.
    /// </summary>
    public class QuestCompletePlayMainlineParlose : IQuestComplete
    {
        private UInt16 m_Count = 0;
        private Int32 m_CompleteCount = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompletePlayMainlineParlose();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PlayMainlineParlose; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Count = xFs.ReadUShort();
        }
        /// <summary>
        /// Updates the cached count from the item, then formats it with the target.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLamp_PlayMainlineParlose);
            return String.Format(CompleteString.Instance.cs_PlayMainlineParlose, m_CompleteCount, m_Count);
        }
        public override int GetCompleteTarget(QuestItem item)
        {
            return m_Count;
        }
        /// <summary>
        /// Valid only after GetCompleteString has run for the same item.
        /// </summary>
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    }

    /// <summary>
    /// Condition naming a theme chapter and a passed chapter index, read in that order.
    /// </summary>
    public class QuestCompletePassThemeParlose : IQuestComplete
    {
        private UInt16 m_Chapter = 0;
        private UInt16 m_PassChapterIndex = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompletePassThemeParlose();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PassThemeParlose; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Chapter = xFs.ReadUShort();
            m_PassChapterIndex = xFs.ReadUShort();
        }
        public override string GetCompleteString(QuestItem item)
        {
            // The chapter is argument 0 and the index is argument 1.
            return String.Format(CompleteString.Instance.cs_PassThemeParlose, m_Chapter, m_PassChapterIndex);
        }
    }

    /// <summary>
    /// Counted condition whose current count comes from the item through the theme key. The target
    /// is m_PassChapterCount.
    /// </summary>
    public class QuestCompletePlayThemeParlose : IQuestComplete
    {
        private UInt16 m_PassChapterCount = 0;
        private Int32 m_CompleteCount = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompletePlayThemeParlose();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PlayThemeParlose; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_PassChapterCount = xFs.ReadUShort();
        }
        /// <summary>
        /// Refreshes the cached count from the item before formatting, so GetCompleteCount reflects
        /// this call.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLamp_PlayThemeParlose);
            return String.Format(CompleteString.Instance.cs_PlayThemeParlose, m_CompleteCount, m_PassChapterCount);
        }
        public override int GetCompleteTarget(QuestItem item)
        {
            return m_PassChapterCount;
        }
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    }

    /// <summary>
    /// Counted condition for rubbing the lamp. The target dust count comes from the stream, and the
    /// current count from the item's dust key.
    /// </summary>
    public class QuestCompleteRubMagicLamp : IQuestComplete
    {
        private UInt16 m_DustCount = 0;
        private Int32 m_CompleteCount = 0;
        
        public static IQuestComplete Create()
        {
            return new QuestCompleteRubMagicLamp();
        }
        
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.RubMagicLamp; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_DustCount = xFs.ReadUShort();
        }
        /// <summary>
        /// Looks up the dust count on the item, caches it, and formats it with the target as
        /// arguments 0 and 1.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            m_CompleteCount = item.GetCompleteCount(CompleteString.Instance.jsonKey_MagicLamp_Dust);
            return String.Format(CompleteString.Instance.cs_RubMagicLamp, m_CompleteCount, m_DustCount);
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_DustCount;
        }
        /// <summary>
        /// Returns the dust count cached by the last GetCompleteString call.
        /// </summary>
        public override int GetCompleteCount(QuestItem item)
        {
            return m_CompleteCount;
        }
    }
}
