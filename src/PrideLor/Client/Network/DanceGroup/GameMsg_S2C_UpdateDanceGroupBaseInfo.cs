namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupBaseInfo : GameMsgBase
    {
        public GameMsg_S2C_UpdateDanceGroupBaseInfo()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupBaseInfo();
        }
    }
}
