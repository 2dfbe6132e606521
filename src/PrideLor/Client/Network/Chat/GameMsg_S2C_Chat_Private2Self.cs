/*
 * Decodes the server echo of a private chat sent by this client. It reads a result byte, then the
 * receiver's name, ID, sex, VIP flag and level, title ID, the text and a voice flag. Unlike the
 * general chat message, the voice flag arrives as a plain bool rather than as a bit in a flag
 * byte.
 */
namespace PrideLor.Client.Network.Chat
{
    using PrideLor.Client.Common;

    public class GameMsg_S2C_Chat_Private2Self : GameMsgBase
    {
        public ChatPrivate2SelfRes m_Res;
        public string m_StrReceirveName;
        public uint m_nReceiverRoleId;
        public Sex_Type m_ReceiverSex;
        public bool m_ReceiverIsVIP;
        public short m_nReceiverVIPLevel;
        public short m_nReceiverTitleID;
        public string m_StrText;
        public bool m_IsVoiceChat;

        public GameMsg_S2C_Chat_Private2Self() : base(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Chat_Private2Self();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only a null buffer makes the decode report failure; otherwise every field is read in
            // order.
            if (DataIn != null)
            {
                this.m_Res = (ChatPrivate2SelfRes) DataIn.GetByte();
                this.m_StrReceirveName = DataIn.GetPerfixString();
                this.m_nReceiverRoleId = DataIn.GetUInt();
                this.m_ReceiverSex = (Sex_Type) DataIn.GetByte();
                this.m_ReceiverIsVIP = DataIn.GetBool();
                this.m_nReceiverVIPLevel = DataIn.GetShort();
                this.m_nReceiverTitleID = DataIn.GetShort();
                this.m_StrText = DataIn.GetPerfixString();
                this.m_IsVoiceChat = DataIn.GetBool();
                return true;
            }
            return false;
        }
    }
}
