/*
 * Rank request. doEncode writes only m_nType, as one int, and the constructor fixes the message
 * type.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 客户端发送排行请求
    /// </summary>
    public class GameMsg_C2S_FairyRank : GameMsgBase
    {
        public int m_nType;  //排行类型
        public int m_nGroupId; //派系ID
        
        public GameMsg_C2S_FairyRank()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_RANK)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nType);
            return true;
        }
    }
}
