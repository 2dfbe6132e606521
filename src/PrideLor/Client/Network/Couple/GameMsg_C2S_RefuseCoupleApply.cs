/*
 * Request refusing a couple application: writes the applicant's role ID, then the reason string,
 * which defaults to empty.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_C2S_RefuseCoupleApply : GameMsgBase
    {
        public uint m_RoleId;
        public string m_Reason = string.Empty;
        public GameMsg_C2S_RefuseCoupleApply() : base(GameMsgType.MSG_C2S_RefuseCoupleApply)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            DataOut.PutString(m_Reason);
            return true;
        }
    }
}
