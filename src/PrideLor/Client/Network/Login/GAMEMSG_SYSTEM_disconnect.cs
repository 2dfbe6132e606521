/*
 * Defines the system disconnect message, which carries only its type.
 */
namespace PrideLor.Client.Network.Login
{
    class GAMEMSG_SYSTEM_disconnect : GameMsgBase
    {
        public GAMEMSG_SYSTEM_disconnect()
            : base(GameMsgType.MSG_SYSTEM_Disconnect)
        {
        }
    }
}
