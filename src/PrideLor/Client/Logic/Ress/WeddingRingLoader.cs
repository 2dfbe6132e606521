using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the wedding ring table into StaticData.WeddingRingMgr and the wedding dresses into
    /// StaticData.WeddingDressDataMgr: "common" and "special" ring rows (index, ring item, the item
    /// it levels up to, title id, intimacy needed, the level-up's item as id*count and money as
    /// Money_Type*amount), "dress" rows (suit name, title id, the item an exchange costs, the valid
    /// times' names comma-separated, the boy's and the girl's pictures), each followed by its
    /// "boy" and "girl" rows (a dress item, then the cost of each valid time, comma-separated).
    /// </summary>
    public class WeddingRingLoader : TxtRowLoader
    {
        private CWeddingDressInfo m_Dress;

        protected override void Clear()
        {
            StaticData.WeddingDressDataMgr.WeddingDressList.Clear();
        }

        protected override void LoadRow(string[] cols)
        {
            if ((cols[0] == "common" || cols[0] == "special") && cols.Length >= 8)
            {
                int index = int.Parse(cols[1]);
                uint ringID = uint.Parse(cols[2]);
                uint advancedRingID = uint.Parse(cols[3]);
                int titleID = int.Parse(cols[4]);
                uint intimacy = uint.Parse(cols[5]);
                CItemReward consume = ParseItem(cols[6]);
                string[] money = cols[7].Split('*');
                CRewardMoneyElem moneyElem = new CRewardMoneyElem();
                moneyElem.m_nCurrencyType = (Money_Type)Enum.Parse(typeof(Money_Type), money[0]);
                moneyElem.m_nAmount = int.Parse(money[1]);
                if (cols[0] == "common")
                {
                    StaticData.WeddingRingMgr.CommonRingInfoDic[ringID] = new WeddingCommonRingBase { Index = index, RingID = ringID, AdvancedRingID = advancedRingID, TitleID = titleID, Intimacy = intimacy, ConsumeItem = consume, RewardMoneyElem = moneyElem };
                }
                else
                {
                    StaticData.WeddingRingMgr.SpecialRingInfoDic[ringID] = new WeddingSpecialRingBase { Index = index, RingID = ringID, AdvancedRingID = advancedRingID, TitleID = titleID, Intimacy = intimacy, ConsumeItem = consume, RewardMoneyElem = moneyElem };
                }
            }
            else if (cols[0] == "dress" && cols.Length >= 7)
            {
                m_Dress = new CWeddingDressInfo();
                m_Dress.SuitName = cols[1];
                m_Dress.TitleID = uint.Parse(cols[2]);
                m_Dress.CostItemID = uint.Parse(cols[3]);
                m_Dress.MatureList = new List<string>(cols[4].Split(','));
                m_Dress.m_BoySuitResName = cols[5];
                m_Dress.m_GirlSuitResName = cols[6];
                StaticData.WeddingDressDataMgr.WeddingDressList.Add(m_Dress);
            }
            else if ((cols[0] == "boy" || cols[0] == "girl") && cols.Length >= 3 && m_Dress != null)
            {
                bool isBoy = cols[0] == "boy";
                m_Dress.Dresses(isBoy).Add(uint.Parse(cols[1]));
                m_Dress.Cost(isBoy).Add(ParseList(cols[2], int.Parse));
            }
        }
    }
}
