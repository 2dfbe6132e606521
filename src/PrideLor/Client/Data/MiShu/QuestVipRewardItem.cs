/*
 * Holds a VIP item reward as two QuestItemList objects, one male and one female. Load fills both
 * from the stream in turn, and GetDicQuestItem returns the DicItem dictionary of the chosen one.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardItem : IQuestReward
    {
        private QuestItemList MaleItem = new QuestItemList();
        private QuestItemList FemaleItem = new QuestItemList();

        public QuestVipRewardItem()
        {

        }

        public static IQuestReward Create()
        {
            return new QuestVipRewardItem();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_VipReward_Item;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // The male list is read first and the female list second, so swapping these calls
            // would read each list from the other's data.
            MaleItem.Load(xFs);
            FemaleItem.Load(xFs);
        }

        /// <summary>
        /// isBoy true returns the male dictionary and false returns the female one.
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
