/*
 * Decodes a level-up reward message: a ushort level, then two blocks of the same shape, plain then
 * VIP, each two ints and an item list read by ReadItems. Its message type is
 * MSG_S2C_GetLevelUpRewardInfoRes.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The level reached and its rewards, the plain ones and the VIP ones, each money, bound coins
    /// and a counted item list.
    /// </summary>
    public class GameMsg_S2C_LevelUpRewardInfo : GameMsgBase
    {
        public ushort m_nCurLevel;
        public int m_nCurMoney;
        public int m_nCurBindMCoin;
        public List<RewardItemElem> m_CurRewardList = new List<RewardItemElem>();
        public int m_nCurVIPMoney;
        public int m_nCurVIPBindMCoin;
        public List<RewardItemElem> m_CurVIPRewardList = new List<RewardItemElem>();

        public GameMsg_S2C_LevelUpRewardInfo()
            : base(GameMsgType.MSG_S2C_GetLevelUpRewardInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurLevel = DataIn.GetUShort();
            m_nCurMoney = DataIn.GetInt();
            m_nCurBindMCoin = DataIn.GetInt();
            ReadItems(DataIn, m_CurRewardList);
            m_nCurVIPMoney = DataIn.GetInt();
            m_nCurVIPBindMCoin = DataIn.GetInt();
            ReadItems(DataIn, m_CurVIPRewardList);
            return true;
        }

        /// <summary>
        /// Shared by both blocks: clears the target list, reads a ushort count, then decodes that
        /// many RewardItemElem entries; e.g. a count of 3 yields three items, 0 an empty list.
        /// </summary>
        private static void ReadItems(NetReadBuffer DataIn, List<RewardItemElem> items)
        {
            items.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                items.Add(item);
            }
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LevelUpRewardInfo();
        }
    }
}
