/*
 * Decodes an incoming couple application: the applicant's uint role ID followed by a prefixed name
 * string; CreateMsg returns a fresh instance for decoding.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_GetCoupleApply : GameMsgBase
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public GameMsg_S2C_GetCoupleApply() : base(GameMsgType.MSG_S2C_GetCoupleApply)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleApply();
        }		
    }
}
