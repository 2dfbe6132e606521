/*
 * Builds and sends the client request to change the chat skin of one channel.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;

namespace PrideLor.Client.Logic.Chat
{
    public class ChatMsgSender : InstanceBase<ChatMsgSender>
    {
        /// <summary>
        /// 发送换肤消息
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="id"></param>
        public static void SendChangeChatSkinMsg(ChatChannel channel, short id)
        {
            GameMsg_C2S_ChangeChatSkin msg = new GameMsg_C2S_ChangeChatSkin();
            msg.m_nChannel = channel;
            msg.m_nSkinId = id;
            NetworkMgr.SendMsg(msg);
            // Waiting is keyed by the request type MSG_C2S_ChangeChatSkin; the reply arrives in
            // ChatLogic.OnChangeChatSkin.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_ChangeChatSkin);
        }
    }
}
