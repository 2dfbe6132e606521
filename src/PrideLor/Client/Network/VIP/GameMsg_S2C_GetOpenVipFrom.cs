namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_GetOpenVipFrom : GameMsgBase
    {
        public GameMsg_S2C_GetOpenVipFrom()
            : base(GameMsgType.MSG_S2C_GetOpenVipFrom)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOpenVipFrom();
        }
    }
}
