/*
 * Holds the request and response messages for bless-card styles. The client sends a style ID to
 * activate or to select, and the server answers each with a result message and a separate sync
 * message that carries only the style ID. Each request writes one 32-bit int, each result reads
 * the style ID before its result code, and every CreateMsg gives decoders a blank instance.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_ActivateBlessCardStyle : GameMsgBase
    {
        public int m_StyleID = 0;

        public GameMsg_C2S_ActivateBlessCardStyle()
            : base(GameMsgType.MSG_C2S_ActivateBlessCardStyle)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
            DataOut.PutInt(m_StyleID);
			return true;
		}
    }

    /// <summary>
    /// The result echoes the style ID first and then the code, both as 32-bit ints. Because both
    /// have the same width, swapping the reads would silently swap their values.
    /// </summary>
    public class GameMsg_S2C_ActivateBlessCardStyleResult : GameMsgBase
    {
        public int m_ActivateStyleID = 0;
        public int m_ActivateResult = 0;	//0：激活成功；1：角色等级不够；2：亲密度不够
        public GameMsg_S2C_ActivateBlessCardStyleResult()
            : base(GameMsgType.MSG_S2C_ActivateBlessCardStyleResult)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ActivateStyleID = DataIn.GetInt();
            m_ActivateResult = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivateBlessCardStyleResult();
        }

    }

    /// <summary>
    /// Carries only the activated style ID, with no result code, apart from the result message.
    /// </summary>
    public class GameMsg_S2C_ActivateBlessCardStyleSyn : GameMsgBase
    {
        public int m_ActivateStyleID = 0;

        public GameMsg_S2C_ActivateBlessCardStyleSyn()
            : base(GameMsgType.MSG_S2C_ActivateBlessCardStyleSyn)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ActivateStyleID = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivateBlessCardStyleSyn();
        }
    }

    /// <summary>
    /// Mirrors the activate request under a different message type and writes the selected style ID
    /// as one 32-bit int.
    /// </summary>
    public class GameMsg_C2S_SelectBlessCardStyle : GameMsgBase
    {
        public int m_SelectStyleID = 0;
        public GameMsg_C2S_SelectBlessCardStyle()
            : base(GameMsgType.MSG_C2S_SelectBlessCardStyle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_SelectStyleID);
            return true;
        }
    }

    public class GameMsg_S2C_SelectBlessCardStyleResult : GameMsgBase
    {
        public int m_SelectStyleID = 0;
        public int m_SelectResult = 0;	//0：选择成功；1：没有解锁的样式
        public GameMsg_S2C_SelectBlessCardStyleResult()
            : base(GameMsgType.MSG_S2C_SelectBlessCardStyleResult)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SelectStyleID = DataIn.GetInt();
            m_SelectResult = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectBlessCardStyleResult();
        }
    }
    /// <summary>
    /// Like the activate sync, it reads a single 32-bit style ID.
    /// </summary>
    public class GameMsg_S2C_SelectBlessCardStyleSyn : GameMsgBase
    {
        public int m_SelectStyleID = 0;

        public GameMsg_S2C_SelectBlessCardStyleSyn()
            : base(GameMsgType.MSG_S2C_SelectBlessCardStyleSyn)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SelectStyleID = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectBlessCardStyleSyn();
        }
    }
}
