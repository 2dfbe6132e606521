using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The answer to giving vitality to friends: the friends it could not be given to, behind a
    /// ushort count.
    /// </summary>
    public class GameMsg_S2C_GiveVitToFriendResult : GameMsgBase
    {
        public List<uint> m_SendFailIdList = new List<uint>();

        public GameMsg_S2C_GiveVitToFriendResult()
            : base(GameMsgType.MSG_S2C_GiveVitToFriendResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort m_SendFailIdListCount = DataIn.GetUShort();
            for (int i = 0; i < m_SendFailIdListCount; i++)
            {
                m_SendFailIdList.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GiveVitToFriendResult();
        }
    }
}
