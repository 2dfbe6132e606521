namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// A group action change failed; the code is a ChangeStudioActionError.
    /// </summary>
    public class GameMsg_S2C_ChangeMovementFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_ChangeMovementFail() : base(GameMsgType.MSG_S2C_ChangeMovementFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMovementFail();
        }
    }
}
