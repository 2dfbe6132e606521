/*
 * Sends the player's position as two floats, X then Y. No range or validity check is made before
 * writing.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_C2S_UpdateLBSPositon: GameMsgBase
    {
        public float m_fX;
        public float m_fY;
        public GameMsg_C2S_UpdateLBSPositon() :
            base(GameMsgType.MSG_C2S_UpdateLBSPositon)
        {
           
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
           
            DataOut.PutFloat(m_fX);
            DataOut.PutFloat(m_fY);
            return true;
        }
    }
}
