namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why a stage sweep failed, a byte that names its tip.
    /// </summary>
    public class GameMsg_S2C_QuickFinishParcloseFail : GameMsgBase
    {
        public byte m_nError;

        public GameMsg_S2C_QuickFinishParcloseFail()
            : base(GameMsgType.MSG_S2C_QuickFinishParcloseFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuickFinishParcloseFail();
        }
    }
}
