
/*
 * Request to receive the guide experience card, which writes no payload. Its reply decodes a
 * single result byte into m_Res.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_ReceiveGuideExperienceCard : GameMsgBase
    {
        public GameMsg_C2S_ReceiveGuideExperienceCard() :
            base(GameMsgType.MSG_C2S_ReceiveGuideExperienceCard)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_ReceiveGuideExperienceCard : GameMsgBase
    {
        public byte m_Res;

        public GameMsg_S2C_ReceiveGuideExperienceCard() :
            base(GameMsgType.MSG_S2C_ReceiveGuideExperienceCard)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The raw byte is stored as is, with no enum cast, so interpreting it is left to the
            // caller.
            m_Res = DataIn.GetByte();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveGuideExperienceCard();
        }
    }
}
