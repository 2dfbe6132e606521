/*
 * Decodes the reply to visiting all friends: a 16-bit count followed by that many unsigned friend
 * ids, stored in arrival order.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 探访所有好友返回 MSG_S2C_StarShow_GuestAllRes
    /// </summary>
    public class GameMsg_S2C_StarShow_GuestAllRes : GameMsgBase
    {
        public uint[] m_FriendIdList;

        public GameMsg_S2C_StarShow_GuestAllRes()
            : base(GameMsgType.MSG_S2C_StarShow_GuestAllRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            int idListCount = DataIn.GetUShort();
            // The array is sized from the count before reading, so count 0 gives an empty array
            // and no further bytes are read.
            m_FriendIdList = new uint[idListCount];
            for (ushort i = 0; i < m_FriendIdList.Length; ++i)
            {
                m_FriendIdList[i] = DataIn.GetUInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GuestAllRes();
        }
    }
}
