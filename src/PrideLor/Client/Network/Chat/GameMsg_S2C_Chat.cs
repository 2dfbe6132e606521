/*
 * Decodes an incoming chat line in fixed order: sender name, ID, sex, VIP data, honor and skin
 * IDs, channel, text, a flag byte and an announce type. ParseFlag splits the flag byte into
 * booleans.
 */
namespace PrideLor.Client.Network.Chat
{
    using PrideLor.Client.Common;

    public class GameMsg_S2C_Chat : GameMsgBase
    {
        public string m_strSenderName;
        public uint m_nSenderRoleID;
        public Sex_Type m_nSenderSex;
        public bool m_IsSenderVIP;
        public ushort m_nSenderVIPLevel;
        public ushort m_nSenderHonorId;
        public short m_nSenderSkinId;
        public ChatChannel m_nChannel;
        public string m_strText;
        public uint m_nTitleID;
        public bool m_bIsVoice;
        public bool m_IsDanceGroupAnnouncement;
        public ushort m_AnncounceType;

        public GameMsg_S2C_Chat() : base(GameMsgType.MSG_S2C_CHAT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer leaves every field untouched, yet the method still reports success.
            if (DataIn != null)
            {
                this.m_strSenderName = DataIn.GetPerfixString();
                this.m_nSenderRoleID = DataIn.GetUInt();
                this.m_nSenderSex = (Sex_Type) DataIn.GetByte();
                this.m_IsSenderVIP = DataIn.GetBool();
                this.m_nSenderVIPLevel = DataIn.GetUShort();
                this.m_nSenderHonorId = DataIn.GetUShort();
                this.m_nSenderSkinId = DataIn.GetShort();
                this.m_nChannel = (ChatChannel) DataIn.GetByte();
                this.m_strText = DataIn.GetPerfixString();
                // The flag byte sits between the text and the announce type; moving this read
                // would shift every later field.
                this.ParseFlag((ChatReceiveFlag) DataIn.GetByte());
                this.m_AnncounceType = DataIn.GetUShort();
            }
            return true;
        }

        /// <summary>
        /// Tests each bit on its own, so a byte with both VoiceChat and DanceGroupAnnouncement set
        /// makes both booleans true.
        /// </summary>
        private void ParseFlag(ChatReceiveFlag flag)
        {
            this.m_bIsVoice = (flag & ChatReceiveFlag.VoiceChat) == ChatReceiveFlag.VoiceChat;
            this.m_IsDanceGroupAnnouncement = (flag & ChatReceiveFlag.DanceGroupAnnouncement) == ChatReceiveFlag.DanceGroupAnnouncement;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Chat();
        }
    }
}
