namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_InviteAmusementPlayerFail : GameMsgBase
    {
        public GameMsg_S2C_InviteAmusementPlayerFail()
            : base(GameMsgType.MSG_S2C_AmuseInvitePlayerFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteAmusementPlayerFail();
        }
    }
}
