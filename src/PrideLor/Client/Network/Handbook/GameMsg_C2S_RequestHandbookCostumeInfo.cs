/*
 * Request for handbook costume info; doEncode writes no payload and returns true.
 */
namespace PrideLor.Client.Network.Handbook
{
   public  class GameMsg_C2S_RequestHandbookCostumeInfo:GameMsgBase
    {
       public GameMsg_C2S_RequestHandbookCostumeInfo() :
            base(GameMsgType.MSG_C2S_RequestHandbookCostumeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
