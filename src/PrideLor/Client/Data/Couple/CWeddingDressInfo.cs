using System.Collections.Generic;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// A wedding dress suit of the dress table, with the dresses, costs and picture for each sex,
    /// the title it needs and the item its exchange costs.
    /// </summary>
    public class CWeddingDressInfo
    {
        public string SuitName = string.Empty;
        public uint TitleID = 0;
        public uint CostItemID = 0;
        public List<string> MatureList = new List<string>();
        public List<uint> m_BoyDresses = new List<uint>();
        public List<uint> m_GirlDresses = new List<uint>();
        public List<List<int>> m_BoyCost = new List<List<int>>();
        public List<List<int>> m_GirlCost = new List<List<int>>();
        public string m_BoySuitResName = string.Empty;
        public string m_GirlSuitResName = string.Empty;

        public List<uint> Dresses(bool isBoy)
        {
            return isBoy ? m_BoyDresses : m_GirlDresses;
        }

        public List<List<int>> Cost(bool isBoy)
        {
            return isBoy ? m_BoyCost : m_GirlCost;
        }

        public string SuitResName(bool isBoy)
        {
            return isBoy ? m_BoySuitResName : m_GirlSuitResName;
        }
    }
}
