/*
 * Decodes the kicked player's role ID as one 4-byte unsigned value, which is all this class reads.
 * Each message gets its own instance.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host's kick was accepted.
    /// </summary>
    public class GameMsg_S2C_StudioKickOutPlayerSuc : GameMsgBase
    {
        public uint m_PlayerRoleId;

        public GameMsg_S2C_StudioKickOutPlayerSuc() : base(GameMsgType.MSG_S2C_StudioKickOutPlayerSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerRoleId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioKickOutPlayerSuc();
        }
    }
}
