/*
 * Encodes the guest sign-in state as one byte and sends it under MSG_C2S_TouristSignInfo, a type
 * name that differs from the class name.
 */
namespace PrideLor.Client.Network.Visitor
{
    /// <summary>
    /// 游客签到前的同步消息
    /// </summary>
    public class GameMsg_C2S_GuestSignInfo : GameMsgBase
    {
        public byte m_UserType; // 0 表示未签到 1 表示已签到未领取 2 表示已经领取
        public GameMsg_C2S_GuestSignInfo()
            : base(GameMsgType.MSG_C2S_TouristSignInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_UserType);
            return true;
        }
    }
}
