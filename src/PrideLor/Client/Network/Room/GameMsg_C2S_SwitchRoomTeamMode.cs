namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host dances the room alone or in teams, and the team the host goes to.
    /// </summary>
    public class GameMsg_C2S_SwitchRoomTeamMode : GameMsgBase
    {
        public byte m_nRoomDanceMode;
        public byte m_nTeamColor;

        public GameMsg_C2S_SwitchRoomTeamMode()
            : base(GameMsgType.MSG_C2S_SwitchRoomTeamMode)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomDanceMode);
            DataOut.PutByte(m_nTeamColor);
            return true;
        }
    }
}
