/*
 * Reads one level-up row: a level, a list of conditions and one reward per sex. Conditions come
 * from three blocks in the stream: a single fashion value, then counted lists of announce and
 * variety values. Only positive values become conditions.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.StarShow
{
    /// <summary>
    /// One condition: its kind, an index within its block (Level) and its required value.
    /// </summary>
    public class StarShowConditionInfo 
    {
        public StarShowConditionInfo (StarShowConditionType conditionType,byte level,int value)
        {
            ConditionType = conditionType;
            Level = level;
            Value = value;
        }
        public StarShowConditionType ConditionType { get; set; }

        public byte Level { get; set; }

        public int Value { get; set; }
    }

    public class CStarShowLevelUpInfo : IStaticDataBase, IXQFileLoadable
    {
        private byte m_nLevel;
        private Dictionary<Sex_Type, CRewardInfo> m_RewardInfo;
        private List<StarShowConditionInfo> m_ConditionList;

        public CStarShowLevelUpInfo()
            : base()
        {
        }

        public uint ID
        {
            get { return m_nLevel; }
        }

        public List<StarShowConditionInfo> ConditionList
        {
            get { return m_ConditionList; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                int id = 0;
                this.m_nLevel = file.ReadByte();
                // ID is one more than the stored byte, so a stored 4 gives ID 5. In an unchecked
                // context a stored 255 wraps to 0.
                m_nLevel++;
                m_ConditionList = new List<StarShowConditionInfo>();
                id = file.ReadInt();
                if (id > 0)
                {
                    // A fashion condition always has Level 0.
                    m_ConditionList.Add(new StarShowConditionInfo(StarShowConditionType.Fashion, 0, id));
                }
                ushort length = file.ReadUShort();
                // The loop position becomes the condition's Level, and non-positive values are
                // skipped without closing the gap. For example, the values 0, 5, 3 give Announce
                // conditions (1, 5) and (2, 3). Positions above 255 are truncated by the byte
                // cast.
                for (ushort i = 0; i < length; i++)
                {
                    id = file.ReadInt();
                    if (id > 0)
                    {
                        m_ConditionList.Add(new StarShowConditionInfo(StarShowConditionType.Announce, (byte)i, id));
                    }
                }
                // The variety list has the same layout as the announce list and is indexed from 0
                // again.
                length = file.ReadUShort();
                for (ushort i = 0; i < length; i++)
                {
                    id = file.ReadInt();
                    if (id > 0)
                    {
                        m_ConditionList.Add(new StarShowConditionInfo(StarShowConditionType.VarietyAnn, (byte)i, id));
                    }
                }


                // Male's reward block comes before Female's. If either block fails to load, Load
                // returns false and the dictionary stays partly filled.
                m_RewardInfo = new Dictionary<Sex_Type, CRewardInfo>();
                CRewardInfo rewardInfo = new CRewardInfo();
                if (rewardInfo.Load(file))
                {
                    m_RewardInfo.Add(Sex_Type.Male, rewardInfo);
                }
                else
                {
                    return false;
                }

                rewardInfo = new CRewardInfo();
                if (rewardInfo.Load(file))
                {
                    m_RewardInfo.Add(Sex_Type.Female, rewardInfo);
                }
                else
                {
                    return false;
                }

                return true;
            }

            return false;
        }
        public CRewardInfo GetReward(Sex_Type sexType)
        {
            // Returns null before Load or for a sex with no reward.
            if (m_RewardInfo != null && m_RewardInfo.ContainsKey(sexType))
            {
                return m_RewardInfo[sexType];
            }
            return null;
        }
    }
}
