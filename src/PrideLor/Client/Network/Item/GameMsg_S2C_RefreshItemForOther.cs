/*
 * Server message registered under MSG_S2C_RefreshItemForOtherNew that reads no fields; no decode
 * override exists, and CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RefreshItemForOther : GameMsgBase
    {
        public GameMsg_S2C_RefreshItemForOther()
            : base(GameMsgType.MSG_S2C_RefreshItemForOtherNew)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshItemForOther();
        }
    }
}
