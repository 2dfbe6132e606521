namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and
    /// HandbookUI_DetailCtrl, which reads it.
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
