/*
 * Decodes the reward for a friend's blessing: an int of gold coin, then a ushort count and that
 * many reward items, each read by RewardItemElem's own decoder in wire order.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The reward for a friend's blessing, its gold coin (an int) and a ushort count of items.
    /// </summary>
    public class GameMsg_S2C_BlessFriendSuc : GameMsgBase
    {
        public int m_RewardMoney;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_BlessFriendSuc()
            : base(GameMsgType.MSG_S2C_BlessFriendSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RewardMoney = DataIn.GetInt();
            // Cleared first, so that decoding the same instance again doesn't keep the items of an
            // earlier message.
            m_RewardList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardList.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Gives a fresh, empty message for the incoming data to be decoded into.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlessFriendSuc();
        }
    }
}
