/*
 * Decodes the reply to a ReceiveUseXingYuan answer as a bool accept flag followed by an error
 * byte. A null buffer makes it report failure.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_ReceiveUseXingYuanRes : GameMsgBase
    {
        public bool m_IsAccept;
        public byte m_Error;

        public GameMsg_S2C_ReceiveUseXingYuanRes() : base(GameMsgType.MSG_S2C_ReceiveUseXingYuanRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_IsAccept = DataIn.GetBool();
            this.m_Error = DataIn.GetByte();
            return true;
        }
    }
}
