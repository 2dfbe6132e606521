/*
 * Loads two item lists, one for male and one for female characters, from quest data, and returns
 * the one that matches the character's gender.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardItem : IQuestReward
    {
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
            // The male list is read before the female list, matching their order in the stream;
            // swapping these calls would mix up the two lists.
            this.MaleItem.Load(xFs);
            this.FemaleItem.Load(xFs);
        }

        public Dictionary<uint, CQuestItem> GetDicQuestItem(bool isBoy)
        {
            // true selects the male list, false selects the female list.
            if (isBoy)
            {
                return this.MaleItem.DicItem;
            }
            return this.FemaleItem.DicItem;
        }

        /// <summary>
        /// Both list objects are created with the reward, so they exist even before Load runs.
        /// </summary>
        private QuestItemList MaleItem = new QuestItemList();

        private QuestItemList FemaleItem = new QuestItemList();
    }
}
