namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_GetFrindInfoListResult : GameMsgBase
    {
        public GameMsg_S2C_GetFrindInfoListResult()
            : base(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFrindInfoListResult();
        }
    }
}
