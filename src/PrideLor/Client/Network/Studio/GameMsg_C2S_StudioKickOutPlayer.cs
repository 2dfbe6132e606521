/*
 * Encodes the target player's role ID as one 4-byte unsigned value, the only field sent.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host kicks a player out.
    /// </summary>
    public class GameMsg_C2S_StudioKickOutPlayer : GameMsgBase
    {
        public uint m_PlayerRoleId;

        public GameMsg_C2S_StudioKickOutPlayer() : base(GameMsgType.MSG_C2S_StudioKickOutPlayer) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_PlayerRoleId);
            return true;
        }
    }
}
