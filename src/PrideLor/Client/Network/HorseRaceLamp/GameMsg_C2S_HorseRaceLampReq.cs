namespace PrideLor.Client.Network.HorseRaceLamp
{
    /// <summary>
    /// Sends a horse race lamp text with the item that carries it, to a friend or (role 0) to
    /// all.
    /// </summary>
    public class GameMsg_C2S_HorseRaceLampReq : GameMsgBase
    {
        public string m_Content = string.Empty;
        public ushort m_Column;
        public ushort m_Index;
        public uint m_RoleID;

        public GameMsg_C2S_HorseRaceLampReq()
            : base(GameMsgType.MSG_C2S_HorseRaceLampReq)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_Content);
            DataOut.PutUShort(m_Column);
            DataOut.PutUShort(m_Index);
            DataOut.PutUInt(m_RoleID);
            return true;
        }
    }
}
