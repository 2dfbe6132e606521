/*
 * Decodes the server reply to a chat skin change: a result byte cast to ChatChangeSkinRes, a
 * channel byte cast to ChatChannel, then the short skin ID. CreateMsg returns a fresh instance.
 */
namespace PrideLor.Client.Network.Chat
{
    using PrideLor.Client.Common;

    public class GameMsg_S2C_ChangeChatSkin : GameMsgBase
    {
        public ChatChangeSkinRes m_nRes;
        public ChatChannel m_nChannel;
        public short m_nSkinId;

        public GameMsg_S2C_ChangeChatSkin() : base(GameMsgType.MSG_S2C_ChangeChatSkin)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeChatSkin();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nRes = (ChatChangeSkinRes) DataIn.GetByte();
            this.m_nChannel = (ChatChannel) DataIn.GetByte();
            this.m_nSkinId = DataIn.GetShort();
            return true;
        }
    }
}
