/*
 * Decodes a server message carrying two uint IDs, the wish letter first and the wish card second;
 * a null buffer returns false and leaves both fields unchanged.
 */
using UnityEngine;
using PrideLor.Client;

namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_ChildConfig : GameMsgBase	
	{
        public uint m_WishLetterID;
        public uint m_wishCardID;
		public GameMsg_S2C_ChildConfig() : base(GameMsgType.MSG_S2C_ChildConfig)
		{
		}
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            m_WishLetterID = DataIn.GetUInt();
            m_wishCardID = DataIn.GetUInt();
            return true;
        }
	}
}
