/*
 * Decodes the pop-up box message into a fresh RedPacketMsgBoxParam and marks it as not received
 * before reading.
 */
namespace PrideLor.Client.Network.RedPacket
{
    /// <summary>
    ///  红包弹出盒子选项参数
    /// </summary>
    public class GameMsg_S2C_RedPacketMsgBoxSyn : GameMsgBase
    {
        public GameMsg_S2C_RedPacketMsgBoxSyn() : base(GameMsgType.MSG_S2C_RedPacketMsgBoxSyn)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MsgBoxParam = new RedPacketMsgBoxParam();
            // RedPacketMsgBoxParam.doDecode never sets this flag, so it is set here to make each
            // new box start as not received.
            m_MsgBoxParam.IsReceived = false;
            m_MsgBoxParam.doDecode(DataIn);
            return true;
        }

        public RedPacketMsgBoxParam m_MsgBoxParam;
    }
}
