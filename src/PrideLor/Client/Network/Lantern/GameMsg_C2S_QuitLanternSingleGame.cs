/*
 * Defines the client request to quit the single-player lantern game, which carries only its type.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_QuitLanternSingleGame : GameMsgBase
    {

        public GameMsg_C2S_QuitLanternSingleGame() 
            : base(GameMsgType.MSG_C2S_QuitLanternSingleGame)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
