/*
 * Request accepting a couple application; its payload is the applicant's uint role ID, and the
 * buffer must be non-null.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_C2S_AcceptCoupleApply : GameMsgBase
    {
        public uint m_RoleId;
        public GameMsg_C2S_AcceptCoupleApply() : base(GameMsgType.MSG_C2S_AcceptCoupleApply)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            return true;
        }
    }
}
