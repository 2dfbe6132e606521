
/*
 * Request for the player's collected handbooks; doEncode writes no payload.
 */
namespace PrideLor.Client.Network.Handbook
{
    public class GameMsg_C2S_RequestMyCollectHandbook : GameMsgBase
   {
       public GameMsg_C2S_RequestMyCollectHandbook() :
           base(GameMsgType.MSG_C2S_RequestMyCollectHandbook)
       {
       }

       public override bool doEncode(NetWriteBuffer DataOut)
       {
           return true;
       }
   }
}
