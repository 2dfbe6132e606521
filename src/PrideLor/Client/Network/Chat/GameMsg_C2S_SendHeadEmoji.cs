/*
 * Encodes a head emoji send request as the uint emoji ID followed by the emoji type enum narrowed
 * to a single byte.
 */
namespace PrideLor.Client.Network.Chat
{
    using PrideLor.Client.Common;

    public class GameMsg_C2S_SendHeadEmoji : GameMsgBase
    {
        public uint m_EmojiId;
        public EmojiType m_EmojiType;

        public GameMsg_C2S_SendHeadEmoji() : base(GameMsgType.MSG_C2S_SendHeadEmoji)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(this.m_EmojiId);
            DataOut.PutByte((byte) this.m_EmojiType);
            return true;
        }
    }
}
