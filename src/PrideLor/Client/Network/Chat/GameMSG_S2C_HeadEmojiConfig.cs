/*
 * Decodes the server settings for head emoji as two uints, cool-down time then show time, read in
 * that order; the decode always reports success.
 */
namespace PrideLor.Client.Network.Chat
{
    public class GameMSG_S2C_HeadEmojiConfig : GameMsgBase
    {
        public uint m_CoolDownTime;
        public uint m_ShowTime;

        public GameMSG_S2C_HeadEmojiConfig() : base(GameMsgType.MSG_S2C_HeadEmojiConfig)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_CoolDownTime = DataIn.GetUInt();
            this.m_ShowTime = DataIn.GetUInt();
            return true;
        }
    }
}
