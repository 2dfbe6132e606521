/*
 * Decodes a sync type byte followed by one full ChildAttr record, which is built fresh on each
 * decode.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_SynChildAttrInfo : GameMsgBase
    {
        public byte m_SynType;
        public ChildAttr m_RefreshAttr;

        public GameMsg_S2C_SynChildAttrInfo() : base(GameMsgType.MSG_S2C_SynChildAttrInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_SynType = DataIn.GetByte();
            this.m_RefreshAttr = new ChildAttr();
            this.m_RefreshAttr.DoDecode(DataIn);
            return true;
        }

        /// <summary>
        /// Gives 0 when no record has been decoded yet, so callers can read it before doDecode
        /// without a null check.
        /// </summary>
        public uint ChildID
        {
            get
            {
                return ((this.m_RefreshAttr != null) ? this.m_RefreshAttr.ChildID : 0);
            }
        }
    }
}
