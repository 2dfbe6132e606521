/*
 * Decodes a single success byte for the RequestUseXuYuanXing reply. A null buffer returns false
 * before anything is read.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_RequestUseXuYuanXingRes : GameMsgBase
    {
        public byte m_IsSuccess;

        public GameMsg_S2C_RequestUseXuYuanXingRes() : base(GameMsgType.MSG_S2C_RequestUseXuYuanXingRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_IsSuccess = DataIn.GetByte();
            return true;
        }
    }
}
