using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// Sends the activity screens' requests to the server.
    /// </summary>
    public class ActivityMsgSender
    {
        /// <summary>
        /// The returning player shares the return story; the activity centre takes the answer
        /// (MSG_S2C_PlayerReturnShareResult).
        /// </summary>
        public static void SendShareStoryReq()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_PlayerReturnShare());
        }
    }
}
