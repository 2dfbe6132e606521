namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// How far a player in the room has come loading the dance.
    /// </summary>
    public class GameMsg_S2C_LoadingStartRoomProgress : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nRate;

        public GameMsg_S2C_LoadingStartRoomProgress()
            : base(GameMsgType.MSG_S2C_LoadingStartRoomProgress)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nRate = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LoadingStartRoomProgress();
        }
    }
}
