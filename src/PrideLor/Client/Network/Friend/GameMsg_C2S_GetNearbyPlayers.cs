/*
 * Nearby-players request. Its only payload is the m_LBSGetInfoType byte, which
 * GameMsg_S2C_NearbyPlayers also decodes, as the first field of its reply.
 */
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_C2S_GetNearbyPlayers: GameMsgBase
    {
        public byte m_LBSGetInfoType;
        public GameMsg_C2S_GetNearbyPlayers() :
            base(GameMsgType.MSG_C2S_GetNearbyPlayers)
        {
           
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_LBSGetInfoType);
            return true;
        }
    }
}
