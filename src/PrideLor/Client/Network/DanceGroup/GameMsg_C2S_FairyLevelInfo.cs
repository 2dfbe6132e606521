/*
 * Request whose body is only m_nLevel, written as one int. The constructor fixes the message type
 * through the base class.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 客户端请求精灵乐园关卡信息
    /// </summary>
    public class GameMsg_C2S_FairyLevelInfo : GameMsgBase
    {
        /// <summary>
        /// 关卡ID
        /// </summary>
        public int m_nLevel;

        public GameMsg_C2S_FairyLevelInfo()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_CHAPTER_INFO)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(this.m_nLevel);
            return true;
        }
    }
}
