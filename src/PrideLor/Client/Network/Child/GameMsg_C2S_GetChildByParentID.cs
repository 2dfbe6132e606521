/*
 * Encodes a request for a child looked up by parent, writing the uint player ID and then returning
 * the base class encode result.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_GetChildByParentID : GameMsgBase
    {
        public uint m_PlayerID;

        public GameMsg_C2S_GetChildByParentID() : base(GameMsgType.MSG_C2S_GetChildByParentID)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(this.m_PlayerID);
            return base.doEncode(DataOut);
        }
    }
}
