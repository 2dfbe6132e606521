/*
 * Writes an empty body: doEncode adds no bytes and always returns true.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Leaves the studio.
    /// </summary>
    public class GameMsg_C2S_QuitStudio : GameMsgBase
    {
        public GameMsg_C2S_QuitStudio() : base(GameMsgType.MSG_C2S_QuitStudio) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
