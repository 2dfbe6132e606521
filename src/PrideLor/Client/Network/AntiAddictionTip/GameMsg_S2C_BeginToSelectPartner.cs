namespace PrideLor.Client.Network.AntiAddictionTip
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_BeginToSelectPartner : GameMsgBase
    {
        public GameMsg_S2C_BeginToSelectPartner()
            : base(GameMsgType.MSG_S2C_BeginToSelectPartner)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BeginToSelectPartner();
        }
    }
}
