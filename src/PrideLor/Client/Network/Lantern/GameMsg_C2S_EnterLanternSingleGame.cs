/*
 * Defines the client request to enter the single-player lantern game, which carries only its type.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_EnterLanternSingleGame : GameMsgBase
    {
        public GameMsg_C2S_EnterLanternSingleGame() 
            : base(GameMsgType.MSG_C2S_EnterLanternSingleGame)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
