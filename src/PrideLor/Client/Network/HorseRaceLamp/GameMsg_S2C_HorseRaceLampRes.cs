namespace PrideLor.Client.Network.HorseRaceLamp
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_HorseRaceLampRes : GameMsgBase
    {
        public GameMsg_S2C_HorseRaceLampRes()
            : base(GameMsgType.MSG_S2C_HorseRaceLampRes)
        {
        }
    }
}
