namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why the ten-times buy failed, a byte that names its tip.
    /// </summary>
    public class GameMsg_S2C_RequestBuyTenTimesFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_RequestBuyTenTimesFail()
            : base(GameMsgType.MSG_S2C_RequestBuyTenTimesFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyTenTimesFail();
        }
    }
}
