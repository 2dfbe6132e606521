/*
 * Decodes a server notice carrying one uint role ID; a null buffer returns false and leaves
 * m_RoleID unchanged.
 */
using System;
using UnityEngine;

namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_SynDivorced : GameMsgBase	
	{
        public UInt32 m_RoleID;
		public GameMsg_S2C_SynDivorced() : base(GameMsgType.MSG_S2C_SynDivorced)
		{
		}
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            m_RoleID = DataIn.GetUInt();
            return true;
        }
	}
}
