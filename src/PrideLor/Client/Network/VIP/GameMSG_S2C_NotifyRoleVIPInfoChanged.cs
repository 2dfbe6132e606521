namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMSG_S2C_NotifyRoleVIPInfoChanged : GameMsgBase
    {
        public GameMSG_S2C_NotifyRoleVIPInfoChanged()
            : base(GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_NotifyRoleVIPInfoChanged();
        }
    }
}
