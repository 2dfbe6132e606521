namespace PrideLor.Client.Network.HorseRaceLamp
{
    /// <summary>
    /// The answer to a horse-race lamp request: 0 when it went out, else an item error code.
    /// </summary>
    public class GameMsg_S2C_HorseRaceLampRes : GameMsgBase
    {
        public byte m_Error;

        public GameMsg_S2C_HorseRaceLampRes()
            : base(GameMsgType.MSG_S2C_HorseRaceLampRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Error = DataIn.GetByte();
            return true;
        }
    }
}
