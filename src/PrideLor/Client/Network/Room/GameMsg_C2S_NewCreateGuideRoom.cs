/*
 * Client request to create the fairy-land guide room; its only payload is one phone OS byte.
 */
namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewCreateGuideRoom : GameMsgBase
    {
        public GameMsg_C2S_NewCreateGuideRoom()
            : base(GameMsgType.MSG_C2S_CreateFairyLandGuideRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }

        public byte m_nPhoneOS;
    }
}
