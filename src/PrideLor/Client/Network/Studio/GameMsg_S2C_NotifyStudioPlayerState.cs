/*
 * Decodes a 4-byte unsigned role ID followed by a one-byte state. The ID is read first, so the
 * state belongs to that role.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// A studio player's ready state changed.
    /// </summary>
    public class GameMsg_S2C_NotifyStudioPlayerState : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nRoleState;

        public GameMsg_S2C_NotifyStudioPlayerState() : base(GameMsgType.MSG_S2C_NotifyStudioPlayerState) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nRoleState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyStudioPlayerState();
        }
    }
}
