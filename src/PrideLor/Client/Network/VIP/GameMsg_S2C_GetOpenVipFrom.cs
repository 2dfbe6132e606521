using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The sources (a ushort count of bytes) that opened VIP and still owe an extra reward.
    /// </summary>
    public class GameMsg_S2C_GetOpenVipFrom : GameMsgBase
    {
        public List<byte> m_ListOpenVipFrom = new List<byte>();

        public GameMsg_S2C_GetOpenVipFrom()
            : base(GameMsgType.MSG_S2C_GetOpenVipFrom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort cnt = DataIn.GetUShort();
            for (ushort i = 0; i < cnt; i++)
            {
                m_ListOpenVipFrom.Add(DataIn.GetByte());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOpenVipFrom();
        }
    }
}
