/*
 * Server notification with no payload; it overrides no decode method, so only its message type
 * carries meaning, and CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Guide
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_InfoCenterChange : GameMsgBase
    {
        public GameMsg_S2C_InfoCenterChange()
            : base(GameMsgType.Msg_S2C_InfoCenterNotification)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InfoCenterChange();
        }
    }
}
