namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Asks for a role's info card (answered by S2C_PlayerInfo).
    /// </summary>
    public class GameMsg_C2S_AskPlayerInfo : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_C2S_AskPlayerInfo()
            : base(GameMsgType.MSG_C2S_AskPlayerInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
}
