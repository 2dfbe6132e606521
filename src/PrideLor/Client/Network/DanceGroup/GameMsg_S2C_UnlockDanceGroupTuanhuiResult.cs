namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_UnlockDanceGroupTuanhuiResult : GameMsgBase
    {
        public GameMsg_S2C_UnlockDanceGroupTuanhuiResult()
            : base(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnlockDanceGroupTuanhuiResult();
        }
    }
}
