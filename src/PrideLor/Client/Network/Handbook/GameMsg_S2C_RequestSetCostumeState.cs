namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// The result of setting a handbook costume's state, as an error code.
    /// </summary>
    public class GameMsg_S2C_RequestSetCostumeState : GameMsgBase
    {
        public byte mErrorCode;

        public GameMsg_S2C_RequestSetCostumeState()
            : base(GameMsgType.MSG_S2C_RequestSetCostumeState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSetCostumeState();
        }
    }
}
