/*
 * Client request to join a room. It encodes the role room type, phone OS, a four-byte room id and
 * the room type, in that fixed order.
 */
using System;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewTryEnterRoom : GameMsgBase
    {
        public GameMsg_C2S_NewTryEnterRoom()
            : base(GameMsgType.MSG_C2S_NewTryEnterRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nPhoneOS);
            // The room id is the only multi-byte field and sits between the single-byte fields.
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutByte(m_nRoomType);

            return true;
        }

        public byte m_nRoleRoomType;
        public byte m_nPhoneOS;
        public UInt32 m_nRoomID;
        public byte m_nRoomType;
    }
}
