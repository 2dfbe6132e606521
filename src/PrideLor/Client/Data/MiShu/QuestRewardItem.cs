/*
 * Holds an item quest reward as two QuestItemList objects, one for male and one for female. Load
 * fills both from the stream, and GetDicQuestItem returns the DicItem dictionary of one of them.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestRewardItem : IQuestReward
    {
        private QuestItemList MaleItem = new QuestItemList();
        private QuestItemList FemaleItem = new QuestItemList();

        public QuestRewardItem()
        {

        }

        public static IQuestReward Create()
        {
            return new QuestRewardItem();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Item;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // The male list is read before the female one, so this order must match the data
            // layout in the stream.
            MaleItem.Load(xFs);
            FemaleItem.Load(xFs);
        }

        /// <summary>
        /// isBoy true selects the male dictionary and false selects the female one.
        /// </summary>
        public Dictionary<uint, CQuestItem> GetDicQuestItem(bool isBoy)
        {
            if (isBoy)
            {
                return MaleItem.DicItem;
            }
            else
            {
                return FemaleItem.DicItem;
            }
        }
    }
}
