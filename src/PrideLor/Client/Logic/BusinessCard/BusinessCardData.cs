using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.BusinessCard;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.BusinessCard
{
    /// <summary>
    /// 名片数据: every card the game has, the cards the main player has unlocked and the card worn
    /// for each card type.
    /// </summary>
    public class BusinessCardData
    {
        private static BusinessCardBaseConfig[] m_Configs = new BusinessCardBaseConfig[0];
        private static List<uint> m_UnlockedCards = new List<uint>();
        private static BusinessCardEquip m_Equip = new BusinessCardEquip();
        private static List<uint> m_TipsCards = new List<uint>();

        public static Dictionary<EBusinessCardType, uint> CurrentEquitCard
        {
            get { return m_Equip; }
        }

        public static void SetConfigs(BusinessCardBaseConfig[] configs)
        {
            m_Configs = configs ?? new BusinessCardBaseConfig[0];
            RefreshTips();
        }

        public static void SetCardInfo(BuinessCardUnlockInfo[] unlocked, BusinessCardEquip equip)
        {
            m_UnlockedCards = new List<uint>();
            for (int i = 0; unlocked != null && i < unlocked.Length; i++)
            {
                m_UnlockedCards.Add(unlocked[i].m_nID);
            }
            m_Equip = equip ?? new BusinessCardEquip();
            RefreshTips();
        }

        /// <summary>
        /// The cards of one type, in the order the server sent them.
        /// </summary>
        public static BusinessCardBaseConfig[] GetConfigList(EBusinessCardType type)
        {
            return System.Array.FindAll(m_Configs, config => config.m_nType == type);
        }

        public static uint GetEquipId(EBusinessCardType type)
        {
            uint id = 0;
            m_Equip.TryGetValue(type, out id);
            return id;
        }

        public static bool IsUnlock(uint id)
        {
            return m_UnlockedCards.Contains(id);
        }

        /// <summary>
        /// The prefab of a card as its owner sees it (isMy) or as others see it; empty for an
        /// unknown card.
        /// </summary>
        public static string GetPrefabName(uint id, EBusinessCardType type, bool isMy)
        {
            BusinessCardBaseConfig config = System.Array.Find(m_Configs, c => c.m_nID == id && c.m_nType == type);
            if (config == null)
            {
                return string.Empty;
            }
            return isMy ? config.m_MyPrefabName : config.m_OtherPrefabName;
        }

        /// <summary>
        /// A card shown as an item (a reward cell): its name, icon and valid time; null for an
        /// unknown card.
        /// </summary>
        public static PrideLor.Client.Data.Item.CItemInfo CreateCardItemInfo(uint id)
        {
            BusinessCardBaseConfig config = System.Array.Find(m_Configs, c => c.m_nID == id);
            if (config == null)
            {
                return null;
            }
            PrideLor.Client.Data.Item.CItemInfo info = new PrideLor.Client.Data.Item.CItemInfo();
            info.m_strName = config.m_nName;
            info.m_strIcon = config.m_IconName;
            info.m_nMatune = (int)config.m_nAging;
            return info;
        }

        /// <summary>
        /// The condition that unlocks a card, read from its value; null for an unknown card or a card
        /// unlocked otherwise than with items.
        /// </summary>
        public static ICondition GetCondition(uint id)
        {
            BusinessCardBaseConfig config = System.Array.Find(m_Configs, c => c.m_nID == id);
            if (config == null || !IsItemCondition(config.m_nCondition))
            {
                return null;
            }
            BusinessCardItemCondition condition = new BusinessCardItemCondition();
            condition.Parse(config.m_nValue);
            return condition;
        }

        /// <summary>
        /// A card shows a tip while it is locked and the player has the items that unlock it.
        /// </summary>
        public static bool HasTips(uint id)
        {
            return m_TipsCards.Contains(id);
        }

        public static bool HasTips(EBusinessCardType type)
        {
            return m_TipsCards.Exists(id => System.Array.Exists(m_Configs, c => c.m_nID == id && c.m_nType == type));
        }

        public static bool HasTips()
        {
            return m_TipsCards.Count > 0;
        }

        /// <summary>
        /// An item came into or left the bag: the tips are worked out again.
        /// </summary>
        public static void OnItemChange(CItemBase item)
        {
            RefreshTips();
        }

        private static bool IsItemCondition(EBusinessCardConditionType type)
        {
            return type == EBusinessCardConditionType.Exchange || type == EBusinessCardConditionType.ExchangMore
                || type == EBusinessCardConditionType.HasItem || type == EBusinessCardConditionType.HasItemMore;
        }

        private static void RefreshTips()
        {
            List<uint> tips = new List<uint>();
            for (int i = 0; i < m_Configs.Length; i++)
            {
                if (IsUnlock(m_Configs[i].m_nID))
                {
                    continue;
                }
                BusinessCardItemCondition condition = GetCondition(m_Configs[i].m_nID) as BusinessCardItemCondition;
                if (condition != null && condition.IsMet())
                {
                    tips.Add(m_Configs[i].m_nID);
                }
            }
            m_TipsCards = tips;
        }

        public static void ClearData()
        {
            m_UnlockedCards = new List<uint>();
            m_Equip = new BusinessCardEquip();
            m_TipsCards = new List<uint>();
        }
    }
}
