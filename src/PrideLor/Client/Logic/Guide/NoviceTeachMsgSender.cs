using PrideLor.Client.Network;
using PrideLor.Client.Network.Guide;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// The newcomer lesson's request, the look the player chose.
    /// </summary>
    public static class NoviceTeachMsgSender
    {
        public static void SendSelectFaceMsg(byte style)
        {
            GameMsg_C2S_SelectFace msg = new GameMsg_C2S_SelectFace();
            msg.m_style = style;
            NetworkMgr.SendMsg(msg);
        }
    }
}
