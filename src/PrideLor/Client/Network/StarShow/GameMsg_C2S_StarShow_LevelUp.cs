/*
 * Requests an upgrade of the player's model under the ModelUpgrade message type. It has no fields,
 * so nothing is written to the buffer.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 形象升级 MSG_C2S_StarShow_ModelUpgrade
    /// </summary>
    public class GameMsg_C2S_StarShow_LevelUp : GameMsgBase
    {

        public GameMsg_C2S_StarShow_LevelUp()
            : base(GameMsgType.MSG_C2S_StarShow_ModelUpgrade)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
