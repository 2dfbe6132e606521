/*
 * Decodes a synced accept result in this order: a bool accept flag, a uint props ID, then an error
 * byte. A null buffer makes it report failure before any read.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_SynAcceptUseXuYuanXingRes : GameMsgBase
    {
        public bool m_IsAcceptUse;
        public uint m_PropsID;
        public byte m_Error;

        public GameMsg_S2C_SynAcceptUseXuYuanXingRes() : base(GameMsgType.MSG_S2C_SynAcceptUseXuYuanXingRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_IsAcceptUse = DataIn.GetBool();
            this.m_PropsID = DataIn.GetUInt();
            this.m_Error = DataIn.GetByte();
            return true;
        }
    }
}
