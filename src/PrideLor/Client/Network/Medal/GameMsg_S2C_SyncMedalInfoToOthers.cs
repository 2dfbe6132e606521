/*
 * A server message with no payload of its own: no doDecode override, and CreateMsg returns a fresh
 * instance.
 */
namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_SyncMedalInfoToOthers : GameMsgBase
    {
        public GameMsg_S2C_SyncMedalInfoToOthers()
            : base(GameMsgType.MSG_S2C_SyncMedalInfoToOthersNew)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncMedalInfoToOthers();
        }
    }
}
