/*
 * Client-to-server message type with no fields and no encode override; CreateMsg returns a new
 * instance each call.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_C2S_ItemRemove : GameMsgBase
    {
        public GameMsg_C2S_ItemRemove()
            : base(GameMsgType.MSG_C2S_ItemRemove)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ItemRemove();
        }
    }
}
