namespace PrideLor.Client.Network.Intimacy
{
    /// <summary>
    /// The couple intimacy of the room the player is in.
    /// </summary>
    public class GameMsg_S2C_RoomIntimacyNoticy : GameMsgBase
    {
        public uint m_nIntimacy;

        public GameMsg_S2C_RoomIntimacyNoticy()
            : base(GameMsgType.MSG_S2C_RoomIntimacyNoticy)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIntimacy = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoomIntimacyNoticy();
        }
    }
}
