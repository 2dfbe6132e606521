/*
 * Builds the outgoing chat message. SetInfo fills the receiver, channel, text and two of the
 * flags. doEncode then writes the receiver ID, channel byte and text, followed by one byte of
 * combined request flags.
 */
namespace PrideLor.Client.Network.Chat
{
    using PrideLor.Client.Common;

    public class GameMsg_C2S_Chat : GameMsgBase
    {
        public uint m_nReceiverRoleID;
        public byte m_nChannel;
        public bool m_bIsVoice;
        public bool m_bIsAutoSpeech;
        private bool m_IsLargeEmotion = false;
        public string m_strText = string.Empty;

        public GameMsg_C2S_Chat() : base(GameMsgType.MSG_C2S_CHAT)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(this.m_nReceiverRoleID);
            DataOut.PutByte(this.m_nChannel);
            DataOut.PutString(this.m_strText);
            DataOut.PutByte((byte) this.GetRequestFlag());
            return true;
        }

        /// <summary>
        /// ORs the bit of each set option into one byte. For example, with voice and large emotion
        /// set, the result is VoiceChat | LargeEmotion, and AutoChat stays clear unless
        /// m_bIsAutoSpeech is true.
        /// </summary>
        private ChatRequestFlag GetRequestFlag()
        {
            byte flag = (byte) (((this.m_bIsVoice ? (byte)ChatRequestFlag.VoiceChat : 0) | (this.m_bIsAutoSpeech ? (byte)ChatRequestFlag.AutoChat : 0)) | (this.m_IsLargeEmotion ? (byte)ChatRequestFlag.LargeEmotion : 0));
            return (ChatRequestFlag) flag;
        }

        /// <summary>
        /// Leaves m_bIsAutoSpeech as it is, so that flag has to be set directly on the field.
        /// </summary>
        public void SetInfo(uint nRecvID, byte nChannel, string str, bool nIsVoice, bool isLargeEmotion)
        {
            this.m_nReceiverRoleID = nRecvID;
            this.m_nChannel = nChannel;
            this.m_strText = str;
            this.m_bIsVoice = nIsVoice;
            this.m_IsLargeEmotion = isLargeEmotion;
        }
    }
}
