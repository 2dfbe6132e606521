/*
 * Pairs a request for the medal score, whose encoder writes no body, with the server reply, whose
 * body is one int score stored in m_nScore.
 */
using PrideLor.Client.Data;

namespace PrideLor.Client.Network.Medal
{
	/// <summary>获取已完成勋章积分</summary>
	public class GameMsg_C2S_GetMedalScore : GameMsgBase
	{
			
		public GameMsg_C2S_GetMedalScore() : base(GameMsgType.MSG_C2S_GetMedalScore){
		}
		
		/// <summary>
		/// Writes nothing into the buffer and reports success.
		/// </summary>
		public override bool doEncode( NetWriteBuffer DataOut )
		{

		    return true;
		}
	}
	/// <summary>获取已完成勋章积分</summary>
	public class GameMsg_S2C_GetMedalScore : GameMsgBase
	{
		public int m_nScore;

		public GameMsg_S2C_GetMedalScore() : base(GameMsgType.MSG_S2C_GetMedalScore)
		{

		}

		public override bool doDecode( NetReadBuffer DataIn )
		{
			this.m_nScore = DataIn.GetInt();
		    return true;
		}


		public static GameMsg_S2C_GetMedalScore CreateMsg()
		{
			return new GameMsg_S2C_GetMedalScore();
		}
	}
}
