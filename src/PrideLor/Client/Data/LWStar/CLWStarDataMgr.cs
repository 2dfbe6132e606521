using System.Collections.Generic;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// The star tables: charm levels, privileges, promotion exams and their ways, NPCs, dance
    /// group idols, the title suits' clothes and the photos genes give; and the help texts the
    /// rules loaders fill. A look-up of what is not in its table gives null, 0 or false.
    /// </summary>
    public class CLWStarDataMgr : StaticDataMgrBase
    {
        private Dictionary<int, CLWStarCharmInfo> m_CharmDic = new Dictionary<int, CLWStarCharmInfo>();
        private List<CLWStarPrivilegeInfo> m_PrivilegeList = new List<CLWStarPrivilegeInfo>();
        private List<CPromoteExamInfo> m_PromotionList = new List<CPromoteExamInfo>();
        private Dictionary<uint, CNPCData> m_NPCDic = new Dictionary<uint, CNPCData>();
        private List<CDanceGroupIdolInfo> m_IdolList = new List<CDanceGroupIdolInfo>();
        private List<CExchangeExtern> m_ExchangeList = new List<CExchangeExtern>();
        private Dictionary<ushort, string[]> m_GenePhotoDic = new Dictionary<ushort, string[]>();

        public string HelpDoc { get; set; }

        public string DanceGroupHelpDoc { get; set; }

        public void AddCharmInfo(CLWStarCharmInfo info)
        {
            m_CharmDic[info.CharmLevel] = info;
        }

        public void AddNPCData(CNPCData npc)
        {
            m_NPCDic[npc.Index] = npc;
        }

        public CLWStarCharmInfo GetCharmByCharmLv(int charmLv)
        {
            CLWStarCharmInfo info = null;
            m_CharmDic.TryGetValue(charmLv, out info);
            return info;
        }

        public int GetCharmValueByCharmLv(int charmLv)
        {
            CLWStarCharmInfo info = GetCharmByCharmLv(charmLv);
            return info != null ? info.CharmValue : 0;
        }

        public uint GetTitleIDByCharmLv(int charmLv)
        {
            CLWStarCharmInfo info = GetCharmByCharmLv(charmLv);
            return info != null ? info.TitleID : 0;
        }

        public int GetDailyMedalByCharmLv(int charmLv)
        {
            CLWStarCharmInfo info = GetCharmByCharmLv(charmLv);
            return info != null ? info.DailyMedal : 0;
        }

        public bool IsMultiMatch(int charmLv)
        {
            CLWStarCharmInfo info = GetCharmByCharmLv(charmLv);
            return info != null && info.IsMultiMatch;
        }

        /// <summary>
        /// The item the medals of that charm level are.
        /// </summary>
        public CItemInfo GetExchangeNeedItem(int charmLv)
        {
            CLWStarCharmInfo info = GetCharmByCharmLv(charmLv);
            return info != null ? StaticData.ItemDataMgr.GetByID(info.ExchangeNeedItemType) : null;
        }

        public List<CLWStarPrivilegeInfo> GetPrivilegeInfoList
        {
            get { return m_PrivilegeList; }
        }

        public CLWStarPrivilegeInfo GetPrivilegeInfoByID(byte privilegeID)
        {
            return m_PrivilegeList.Find(info => info.PrivilegeID == privilegeID);
        }

        public bool IsPrivilegeUnLock(int charmLv, byte privilegeID)
        {
            CLWStarPrivilegeInfo info = GetPrivilegeInfoByID(privilegeID);
            return info != null && info.UnLockCharmLevel <= charmLv;
        }

        /// <summary>
        /// The title of the charm level that unlocks the privilege.
        /// </summary>
        public uint GetPrivilegeUnLockNeedTitleLevel(int charmLv, byte privilegeID)
        {
            CLWStarPrivilegeInfo info = GetPrivilegeInfoByID(privilegeID);
            return info != null ? GetTitleIDByCharmLv(info.UnLockCharmLevel) : 0;
        }

        /// <summary>
        /// Marks the privileges that charm level unlocks and puts them first, each group in id
        /// order.
        /// </summary>
        public void SortPrivilegeData(int charmLv)
        {
            foreach (CLWStarPrivilegeInfo info in m_PrivilegeList)
            {
                info.IsUnLock = info.UnLockCharmLevel <= charmLv;
            }
            m_PrivilegeList.Sort((a, b) => a.IsUnLock != b.IsUnLock ? (a.IsUnLock ? -1 : 1) : a.PrivilegeID.CompareTo(b.PrivilegeID));
        }

        public List<CPromoteExamInfo> GetPromotionItemList()
        {
            return m_PromotionList;
        }

        public List<CPromoteWay> GetPromotionDetail(byte promotionID)
        {
            CPromoteExamInfo exam = m_PromotionList.Find(info => info.PromotionID == promotionID);
            return exam != null ? exam.PromotionDetailList : null;
        }

        /// <summary>
        /// The way that promotes to that charm level.
        /// </summary>
        public CPromoteWay GetPromoteWayByCharmLv(int charmLv)
        {
            foreach (CPromoteExamInfo exam in m_PromotionList)
            {
                CPromoteWay way = exam.PromotionDetailList.Find(w => w.CharmLevel == charmLv);
                if (way != null)
                {
                    return way;
                }
            }
            return null;
        }

        public CNPCData GetNPCData(uint index)
        {
            CNPCData data = null;
            m_NPCDic.TryGetValue(index, out data);
            return data;
        }

        public List<CDanceGroupIdolInfo> GetDanceGroupIdolList
        {
            get { return m_IdolList; }
        }

        public CDanceGroupIdolInfo GetDanceGroupInfo(byte idolID)
        {
            return m_IdolList.Find(info => info.IdolID == idolID);
        }

        /// <summary>
        /// The title suits' clothes, in the table's order.
        /// </summary>
        public List<CExchangeExtern> ExchangeList
        {
            get { return m_ExchangeList; }
        }

        /// <summary>
        /// Suits are numbered from 1.
        /// </summary>
        public int ExchangeSuitCount()
        {
            int count = 0;
            foreach (CExchangeExtern exchange in m_ExchangeList)
            {
                if (exchange.SuitIndex > count)
                {
                    count = exchange.SuitIndex;
                }
            }
            return count;
        }

        public bool ContainsSuit(int suitIndex)
        {
            return m_ExchangeList.Exists(exchange => exchange.SuitIndex == suitIndex);
        }

        public List<CExchangeExtern> GetExchangeExtern(int suitIndex, byte sex)
        {
            return m_ExchangeList.FindAll(exchange => exchange.SuitIndex == suitIndex && exchange.Sex == sex);
        }

        /// <summary>
        /// The chosen clothes of that sex (1 a boy, 2 a girl) that need a higher charm level, with
        /// the title each needs.
        /// </summary>
        public List<ItemTitleStruct> HandleUselessCloth(List<uint> itemList, int sex, int charmLv)
        {
            List<ItemTitleStruct> list = new List<ItemTitleStruct>();
            foreach (CExchangeExtern exchange in m_ExchangeList)
            {
                if (exchange.Sex == sex && exchange.CharmLv > charmLv && itemList != null && itemList.Contains(exchange.ExchangeItemID))
                {
                    ItemTitleStruct item = new ItemTitleStruct();
                    item.ItemName = StaticData.ItemDataMgr.GetItemName(exchange.ExchangeItemID);
                    item.TitleName = StaticData.TitleDataMgr.GetTitleNameByTitleID(GetTitleIDByCharmLv(exchange.CharmLv));
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// The photo a gene shows instead of a boy's or a girl's own; null for no such gene.
        /// </summary>
        public string GetGeneEffectParam(ushort geneID, bool isFemale)
        {
            string[] photos = null;
            return m_GenePhotoDic.TryGetValue(geneID, out photos) ? photos[isFemale ? 1 : 0] : null;
        }
    }
}
