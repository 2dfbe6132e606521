/*
 * Decodes a server sync of a head emoji shown by a role: a uint role ID, a uint emoji ID and a
 * ushort random result, in that order.
 */
namespace PrideLor.Client.Network.Chat
{
    public class GameMSG_S2C_SyncHeadEmoji : GameMsgBase
    {
        public uint m_RoleId;
        public uint m_EmojiId;
        public ushort m_RandomResult;

        public GameMSG_S2C_SyncHeadEmoji() : base(GameMsgType.MSG_S2C_SyncHeadEmoji)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_RoleId = DataIn.GetUInt();
            this.m_EmojiId = DataIn.GetUInt();
            this.m_RandomResult = DataIn.GetUShort();
            return true;
        }
    }
}
