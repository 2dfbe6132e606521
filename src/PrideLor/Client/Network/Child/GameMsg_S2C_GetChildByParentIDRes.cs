/*
 * Decodes the reply to a child lookup by parent as one ChildAttr record. The record is created
 * fresh on each decode, so an earlier result is replaced rather than merged.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_GetChildByParentIDRes : GameMsgBase
    {
        public ChildAttr m_GetChildInfo;

        public GameMsg_S2C_GetChildByParentIDRes() : base(GameMsgType.MSG_S2C_GetChildByParentIDRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_GetChildInfo = new ChildAttr();
            this.m_GetChildInfo.DoDecode(DataIn);
            return true;
        }
    }
}
