/*
 * Keeps a card-frame quest reward as a list of QuestCardFrameItem entries. Load reads one string
 * from the stream, splits it on SPLIT_CHAR and turns each piece that parses as a uint into an item
 * created with false. Value returns that list or replaces it.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestRewardCardFrame : IQuestReward
    {
        private List<QuestCardFrameItem> m_FrameList;

        private const char SPLIT_CHAR = '|';
        public QuestRewardCardFrame()
        {
        }
        public static IQuestReward Create()
        {
            return new QuestRewardCardFrame();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_CardFrame;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            string strMaleFrameIDs = xFs.ReadString();

            m_FrameList = new List<QuestCardFrameItem>();

            string[] strIDArray = (strMaleFrameIDs != null) ? strMaleFrameIDs.Split(SPLIT_CHAR) : null;

            uint nFrameID = 0;
            QuestCardFrameItem item = null;

            // A null string gives a size of 0, so the list ends up empty rather than null. For
            // "12||7|x" the result is frames 12 and 7, because the empty piece and "x" fail
            // uint.TryParse and are skipped.
            for (int i = 0, size = (strIDArray != null) ? strIDArray.Length : 0; i < size; ++i)
            {
                if (!uint.TryParse(strIDArray[i], out nFrameID))
                {
                    continue;
                }

                item = new QuestCardFrameItem(nFrameID, false);
                m_FrameList.Add(item);
            }
        }

        public override object Value
        {
            get
            {
                return m_FrameList;
            }
            set
            {
                // The cast throws InvalidCastException for anything that is not a
                // List<QuestCardFrameItem>, but it accepts null.
                m_FrameList = (List<QuestCardFrameItem>)value;
            }
        }
    }
}
