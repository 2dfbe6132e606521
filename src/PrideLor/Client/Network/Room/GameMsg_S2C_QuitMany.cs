/*
 * Decodes a batch leave in one pass: a counted list of seat bytes, the seat type they share, the
 * host's type, position and state, and a length-prefixed password.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The seats many players of one seat type left, and the new host's seat when the host changed.
    /// </summary>
    public class GameMsg_S2C_QuitMany : GameMsgBase
    {
        public List<byte> m_lstRoleRoomPos = new List<byte>();
        public byte m_nRoleRoomType;
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;
        public byte m_nHostRoomState;
        public string m_strRoomPwd;

        public GameMsg_S2C_QuitMany()
            : base(GameMsgType.MSG_S2C_QuitMany)
        {
        }

        /// <summary>
        /// The protected constructor lets a derived message keep this exact decode layout under a
        /// different GameMsgType.
        /// </summary>
        protected GameMsg_S2C_QuitMany(GameMsgType type)
            : base(type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first means a reused instance holds only this message's seats, not ones
            // left from an earlier decode.
            m_lstRoleRoomPos.Clear();
            // The count is a 2-byte unsigned value, so it runs from 0 to 65535. A count of 0 reads
            // no seat bytes and goes straight on to the seat type.
            int count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_lstRoleRoomPos.Add(DataIn.GetByte());
            }
            m_nRoleRoomType = DataIn.GetByte();
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitMany();
        }
    }
}
