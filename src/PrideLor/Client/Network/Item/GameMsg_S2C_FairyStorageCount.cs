/*
 * Server message registered under MSG_S2C_FAIRYLAND_STORAGEBOX_INFO that reads no fields, since it
 * has no decode override; CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_FairyStorageCount : GameMsgBase
    {
        public GameMsg_S2C_FairyStorageCount()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyStorageCount();
        }
    }
}
