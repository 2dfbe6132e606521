/*
 * Decodes the server's create-role request: a ushort count, then that many strings read with
 * GetPerfixString into m_LoadingAD.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Login
{
	public class GameMsg_S2C_RequireCreateRole : GameMsgBase
	{
		public List<string> m_LoadingAD = new List<string>();
		public GameMsg_S2C_RequireCreateRole() : base( GameMsgType.MSG_S2C_RequireCreateRole )
		{
		}

		public override bool doDecode( NetReadBuffer DataIn )
		{
			// Cleared first, so a reused instance holds only this message's strings.
			m_LoadingAD.Clear();
			ushort sizeOfLoadingAD = DataIn.GetUShort();
			for ( int i = 0; i < sizeOfLoadingAD; i++ )
			{
				m_LoadingAD.Add( DataIn.GetPerfixString() );
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequireCreateRole();
		}
	}
}
