/*
 * Holds the divorce exchange: the client sends the target role ID, and the server answers with
 * success carrying a small role ID, with failure carrying an error byte, or with a notice carrying
 * a role ID and name.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_C2S_RequestDivorce : GameMsgBase
    {
        public uint m_TargetId;
        public GameMsg_C2S_RequestDivorce() : base(GameMsgType.MSG_C2S_RequestDivorce)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_TargetId);
            return true;
        }
    }

    public class GameMsg_S2C_RequestDivorceSuc : GameMsgBase
    {
        public uint m_bSmallRoleId = 0;
        public GameMsg_S2C_RequestDivorceSuc() : base(GameMsgType.MSG_S2C_RequestDivorceSuc) 
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bSmallRoleId = DataIn.GetUInt();
            return true;
        }
        /// <summary>
        /// Each server reply here has a CreateMsg factory that builds a fresh instance typed as
        /// GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestDivorceSuc();
        }
    }

    public class GameMsg_S2C_RequestDivorceFail : GameMsgBase
    {
        public byte m_ErrorType;
        public string m_Error = string.Empty;

        public GameMsg_S2C_RequestDivorceFail() : base(GameMsgType.MSG_S2C_RequestDivorceFail) 
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only the error byte is read; m_Error is not filled from this payload and keeps its
            // empty-string default.
            m_ErrorType = DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestDivorceFail();
        }	
    }

    public class GameMsg_S2C_NotifyBeDivorced : GameMsgBase
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;

        /// <summary>
        /// Carries the message type MSG_S2C_NotifyDivorced; the payload is a role ID, then a
        /// prefixed name string.
        /// </summary>
        public GameMsg_S2C_NotifyBeDivorced() : base(GameMsgType.MSG_S2C_NotifyDivorced) 
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyBeDivorced();
        }	
    }

}
