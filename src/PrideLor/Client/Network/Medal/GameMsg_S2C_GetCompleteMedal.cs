/*
 * Decodes the server's list of completed medal IDs: a ushort count followed by that many int IDs,
 * appended in order.
 */
using PrideLor.Client.Data;
using System.Collections.Generic;


namespace PrideLor.Client.Network.Medal
{
	/// <summary>获取已完成勋章</summary>
	public class GameMsg_S2C_GetCompleteMedal : GameMsgBase
	{
		public List<int> m_CompleteMedalIDList = new List<int>();
			
		public GameMsg_S2C_GetCompleteMedal() : base(GameMsgType.MSG_S2C_GetCompleteMedal)
		{
		}

		/// <summary>
		/// The list is not cleared first, so decoding the same instance again appends to the
		/// earlier IDs.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			ushort nMedalLength = DataIn.GetUShort();
			for (int i = 0; i < nMedalLength;i++ )
			{
				int iMedalID = DataIn.GetInt();
				m_CompleteMedalIDList.Add(iMedalID);
			}
			
			return true;
		}

		public static GameMsg_S2C_GetCompleteMedal CreateMsg()
		{
			return new GameMsg_S2C_GetCompleteMedal();
		}
	}

}
