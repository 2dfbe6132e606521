/*
 * Anti-addiction messages: a server tip that carries two texts, and a client message that reports
 * a single status byte.
 */
namespace PrideLor.Client.Network.AntiAddictionTip
{
    /// <summary>
    ///     防沉迷提示
    /// </summary>
    public class GameMsg_S2C_AntiAddictionTip : GameMsgBase
    {
        public string m_strChatTipsText = string.Empty;

        public string m_strTipText = string.Empty;

        public GameMsg_S2C_AntiAddictionTip()
            : base(GameMsgType.MSG_S2C_AntiAddictionTip)
        {
        }

        /// <summary>
        /// Reads the tip text before the chat tip text, the reverse of the declaration order. Both
        /// start empty, so neither is null before decoding.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strTipText = DataIn.GetPerfixString();
            m_strChatTipsText = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AntiAddictionTip();
        }
    }

    /// <summary>
    ///     同步防沉迷信息
    /// </summary>
    public class GameMsg_C2S_SynAdult : GameMsgBase
    {
        public byte m_nAdult;

        public GameMsg_C2S_SynAdult()
            : base(GameMsgType.MSG_C2S_SyncAdult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nAdult);
            return true;
        }
    }
}
