/*
 * Decodes a password red-packet notice from four fields in fixed order: packet type, player name,
 * error code and coin amount.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.RedPacket
{
    /// <summary>
    /// 口令红包通知
    /// </summary>
    public class GameMsg_S2C_WordRedPacket : GameMsgBase
    {
        public GameMsg_S2C_WordRedPacket() : base(GameMsgType.MSG_S2C_WordRedPacket)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
             // The int is cast straight to the enum, so a value with no matching member is kept as
             // a raw number.
             m_RedPacketType = (RedPacketType)DataIn.GetInt();  
             m_Player = DataIn.GetPerfixString();
             m_Erorr = (RedPacketError)DataIn.GetInt();
             m_MBCoin = DataIn.GetUInt();

            return true;
        }
        
        public RedPacketType m_RedPacketType;
        public string m_Player;
        public RedPacketError m_Erorr;
        public uint m_MBCoin;
        
    }

}
