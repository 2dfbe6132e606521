/*
 * Encodes a child rename request as the uint child ID followed by the new name written with
 * PutString, then returns the base class encode result.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_ChangeChildName : GameMsgBase
    {
        public uint m_ChildID;
        public string m_strChildName;

        public GameMsg_C2S_ChangeChildName() : base(GameMsgType.MSG_C2S_ChangeChildName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(this.m_ChildID);
            DataOut.PutString(this.m_strChildName);
            return base.doEncode(DataOut);
        }
    }
}
