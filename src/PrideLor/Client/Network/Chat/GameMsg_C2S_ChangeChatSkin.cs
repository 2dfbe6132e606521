/*
 * Encodes a chat skin change request: the channel enum narrowed to one byte, then the skin ID as a
 * short. It always reports success.
 */
namespace PrideLor.Client.Network.Chat
{
    using PrideLor.Client.Common;

    public class GameMsg_C2S_ChangeChatSkin : GameMsgBase
    {
        public ChatChannel m_nChannel;
        public short m_nSkinId;

        public GameMsg_C2S_ChangeChatSkin() : base(GameMsgType.MSG_C2S_ChangeChatSkin)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte) this.m_nChannel);
            DataOut.PutShort(this.m_nSkinId);
            return true;
        }
    }
}
