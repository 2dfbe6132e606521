/*
 * Pairs an empty request for the medal score description with a reply whose body is a single
 * prefixed string, read by GetPerfixString into m_StrDescribe.
 */
using PrideLor.Client.Data;

namespace PrideLor.Client.Network.Medal
{
	/// <summary>勋章积分说明</summary>
	public class GameMsg_C2S_MedalScoreDescribe : GameMsgBase
	{	
		public GameMsg_C2S_MedalScoreDescribe() : base(GameMsgType.MSG_C2S_MEDALSCORE_DESCRIBE){
		}
		
		public override bool doEncode( NetWriteBuffer DataOut )
		{

		    return true;
		}
	}

	public class GameMsg_S2C_MedalScoreDescribe : GameMsgBase
	{
		/// <summary>描述</summary>
		public string m_StrDescribe = string.Empty;

		public GameMsg_S2C_MedalScoreDescribe()
			: base(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE)
		{

		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Replaces the empty default with the decoded text. The reply has no other fields.
			m_StrDescribe = DataIn.GetPerfixString();
			return true;
		}


		public static GameMsg_S2C_MedalScoreDescribe CreateMsg()
		{
			return new GameMsg_S2C_MedalScoreDescribe();
		}
	}
}
