/*
 * Decodes a counted list of reward items. Each RewardItemElem reads its own bytes from the same
 * buffer, so the elements have to be decoded strictly one after another.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The items a finished room gives.
    /// </summary>
    public class GameMsg_S2C_RoomReward : GameMsgBase
    {
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_RoomReward()
            : base(GameMsgType.MSG_S2C_RoomReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The old list is emptied so a second decode does not append to earlier rewards.
            m_RewardList.Clear();
            // For example, a count of 3 creates and decodes three RewardItemElem records back to
            // back. A count of 0 leaves the list empty.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                m_RewardList.Add(elem);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoomReward();
        }
    }
}
