using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;

namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// Sends the magic array's requests to the server.
    /// </summary>
    public class MagicMsgSender
    {
        public static void SendGetMagicArrayConfigReq()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestMagicArrayConfig());
        }

        /// <summary>
        /// The lucky-star list asked for is the array's own: index 1 the lucky star, 2 the VIP one.
        /// </summary>
        public static void SendGetLuckyInfoReq(ushort index)
        {
            GameMsg_C2S_GetLuckyStarInfo msg = new GameMsg_C2S_GetLuckyStarInfo();
            msg.m_LuckyStarType = index;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendCallMagicArrayReq(ushort index, byte callType)
        {
            GameMsg_C2S_RequestCallMagicArray msg = new GameMsg_C2S_RequestCallMagicArray();
            msg.m_nIndex = index;
            msg.m_nCallType = callType;
            NetworkMgr.SendMsg(msg);
        }
    }
}
