/*
 * Encodes a send-away request carrying only the uint child ID, then returns the base class encode
 * result.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_SendAwayChild : GameMsgBase
    {
        public uint m_ChildID;

        public GameMsg_C2S_SendAwayChild() : base(GameMsgType.MSG_C2S_SendAwayChild)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(this.m_ChildID);
            return base.doEncode(DataOut);
        }
    }
}
