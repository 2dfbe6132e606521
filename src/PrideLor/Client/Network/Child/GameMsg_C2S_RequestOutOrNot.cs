/*
 * Encodes a request for a child as the uint child ID followed by one type byte, then returns the
 * base class encode result.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_RequestOutOrNot : GameMsgBase
    {
        public uint m_ChildID;
        public byte m_Type;

        public GameMsg_C2S_RequestOutOrNot() : base(GameMsgType.MSG_C2S_RequestOutOrNot)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(this.m_ChildID);
            DataOut.PutByte(this.m_Type);
            return base.doEncode(DataOut);
        }
    }
}
