/*
 * Server message with no payload under MSG_S2C_ChangeEquipItem; no decode override exists, and
 * CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_ChangeEquip : GameMsgBase
    {
        public GameMsg_S2C_ChangeEquip()
            : base(GameMsgType.MSG_S2C_ChangeEquipItem)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeEquip();
        }
    }
}
