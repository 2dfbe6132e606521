namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_GetAllActivitiesInfoSuc : GameMsgBase
    {
        public GameMsg_S2C_GetAllActivitiesInfoSuc()
            : base(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAllActivitiesInfoSuc();
        }
    }
}
