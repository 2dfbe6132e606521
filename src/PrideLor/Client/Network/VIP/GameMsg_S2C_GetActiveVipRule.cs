namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_GetActiveVipRule : GameMsgBase
    {
        public GameMsg_S2C_GetActiveVipRule()
            : base(GameMsgType.MSG_S2C_GetActiveVipRule)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActiveVipRule();
        }
    }
}
