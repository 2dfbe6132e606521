/*
 * Decodes the server reply to a head emoji send: an error byte, a uint emoji ID and a ushort
 * random result, read in that order.
 */
namespace PrideLor.Client.Network.Chat
{
    public class GameMSG_S2C_SendHeadEmoji : GameMsgBase
    {
        public byte m_Error;
        public uint m_EmojiId;
        public ushort m_RandomResult;

        public GameMSG_S2C_SendHeadEmoji() : base(GameMsgType.MSG_S2C_SendHeadEmoji)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_Error = DataIn.GetByte();
            this.m_EmojiId = DataIn.GetUInt();
            this.m_RandomResult = DataIn.GetUShort();
            return true;
        }
    }
}
