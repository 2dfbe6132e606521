namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_GetMedalInfo : GameMsgBase
    {
        public GameMsg_S2C_GetMedalInfo()
            : base(GameMsgType.MSG_S2C_GET_MEDALINFO)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMedalInfo();
        }
    }
}
