/*
 * Decodes the server's reply to a grab. The five fields declared here are read first, then the
 * GameMsg_S2C_RedPacket base decoder reads the shared fields that follow them.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.RedPacket
{
    public class GameMsg_S2C_GrabPacket : GameMsg_S2C_RedPacket
    {
        public GameMsg_S2C_GrabPacket() : base(GameMsgType.MSG_S2C_GrabRedPacket)
        {
        }

        public override Boolean doDecode(NetReadBuffer DataIn)
        {
            m_RedPacketType = (RedPacketType)DataIn.GetInt();
            m_Error = (RedPacketError)DataIn.GetInt();
            m_MBCoin = DataIn.GetUInt();
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            // The base read comes after the five own reads so that it starts at the bytes
            // following them; calling it earlier would shift every read.
            base.doDecode(DataIn);
            return true;
        }

        public RedPacketType m_RedPacketType;
        public RedPacketError m_Error;
        public uint m_MBCoin;
        public uint m_RoleId;
        public string m_RoleName;
        /// <summary>
        /// doDecode never reads this field, so it stays Male after decoding.
        /// </summary>
        public Sex_Type m_Sex = Sex_Type.Male;
    }
}
