/*
 * Decodes a result byte followed by a bool accept flag, the reverse of the order in the
 * ReceiveUseXingYuan reply. A null buffer reports failure.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_ReceiveUseXuYuanXingRes : GameMsgBase
    {
        public byte m_IsSuccess;
        public bool m_IsAccept;

        public GameMsg_S2C_ReceiveUseXuYuanXingRes() : base(GameMsgType.MSG_S2C_ReceiveUseXuYuanXingRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_IsSuccess = DataIn.GetByte();
            this.m_IsAccept = DataIn.GetBool();
            return true;
        }
    }
}
