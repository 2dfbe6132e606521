/*
 * Decodes the reply to a RequestUseXingYuan request as one result byte. A null buffer makes it
 * report failure without reading.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_RequestUseXingYuanRes : GameMsgBase
    {
        public byte m_requestRes;

        public GameMsg_S2C_RequestUseXingYuanRes() : base(GameMsgType.MSG_S2C_RequestUseXingYuanRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_requestRes = DataIn.GetByte();
            return true;
        }
    }
}
