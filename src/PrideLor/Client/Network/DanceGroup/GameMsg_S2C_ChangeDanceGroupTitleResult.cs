namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The result of the request, as the other dance-group results carry it.
    /// </summary>
    public class GameMsg_S2C_ChangeDanceGroupTitleResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_ChangeDanceGroupTitleResult()
            : base(GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupTitleResult();
        }
    }
}
