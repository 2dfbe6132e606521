/*
 * Decodes a ushort-counted list of skin status pairs into m_StatusDic. Each pair is a short skin
 * ID followed by a status byte cast to ChatSkinStatus.
 */
namespace PrideLor.Client.Network.Chat
{
    using PrideLor.Client.Common;
    using System.Collections.Generic;

    public class GameMsg_S2C_SyncChatSkinStatus : GameMsgBase
    {
        public Dictionary<short, ChatSkinStatus> m_StatusDic;

        public GameMsg_S2C_SyncChatSkinStatus() : base(GameMsgType.MSG_S2C_SyncChatSkinStatus)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncChatSkinStatus();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            short skinId = 0;
            ChatSkinStatus status = ChatSkinStatus.None;
            ushort count = DataIn.GetUShort();
            // A zero count skips creating the dictionary, so m_StatusDic keeps its prior value,
            // which is null on a fresh instance.
            if (count > 0)
            {
                this.m_StatusDic = new Dictionary<short, ChatSkinStatus>();
                for (int i = 0; i < count; i++)
                {
                    skinId = DataIn.GetShort();
                    status = (ChatSkinStatus) DataIn.GetByte();
                    // When a skin ID repeats, the first status is kept. The pair is still read, so
                    // later pairs stay aligned.
                    if (!this.m_StatusDic.ContainsKey(skinId))
                    {
                        this.m_StatusDic.Add(skinId, status);
                    }
                }
            }
            return true;
        }
    }
}
