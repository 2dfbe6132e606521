/*
 * Request whose whole payload is one bool, m_InRoom; doEncode reports success without calling the
 * base encoder.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_SynEnterBigMaMaScence : GameMsgBase	
	{
        public bool m_InRoom;
		public GameMsg_C2S_SynEnterBigMaMaScence() : base(GameMsgType.MSG_C2S_SynEnterBigMaMaScence)
		{
		}

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_InRoom);
            return true;
        }
	}
}
