/*
 * Holds the separation exchange: a client request with the target role ID, an empty success reply,
 * a failure reply with a prefixed error string, and a notice carrying a role ID and name. Each
 * server reply has a CreateMsg factory that returns a fresh instance.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_C2S_RequestSeparate : GameMsgBase
    {
        public uint m_TargetId;
        public GameMsg_C2S_RequestSeparate() : base(GameMsgType.MSG_C2S_RequestSeparate) 
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_TargetId);
            return true;
        }
    }

    public class GameMsg_S2C_RequestSeparateSuc : GameMsgBase
    {
        public GameMsg_S2C_RequestSeparateSuc() : base(GameMsgType.MSG_S2C_RequestSeparateSuc){}
        /// <summary>
        /// The success message has no payload; decoding reads nothing and returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSeparateSuc();
        }
    }

    public class GameMsg_S2C_RequestSeparateFail : GameMsgBase
    {
        public string m_Error = string.Empty;
        public GameMsg_S2C_RequestSeparateFail() : base(GameMsgType.MSG_S2C_RequestSeparateFail) 
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Unlike the divorce failure, this failure carries only a string and no error-type
            // byte.
            m_Error = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSeparateFail();
        }	
    }

    public class GameMsg_S2C_NotifyBeSeparated : GameMsgBase
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;

        public GameMsg_S2C_NotifyBeSeparated() : base(GameMsgType.MSG_S2C_NotifyBeSeparated)
        { 
        }
        /// <summary>
        /// The role ID is read before the name, the same layout as the divorce notice.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyBeSeparated();
        }
    }
}
