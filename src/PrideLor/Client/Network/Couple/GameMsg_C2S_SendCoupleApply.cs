/*
 * Request proposing a couple to another role; the payload is the target's uint role ID, and the
 * buffer must be non-null.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_C2S_SendCoupleApply : GameMsgBase
    {
        public uint m_TargetId;
        public GameMsg_C2S_SendCoupleApply() : base(GameMsgType.MSG_C2S_SendCoupleApply) 
        { 
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_TargetId);
            return true;
        }
    }
}
