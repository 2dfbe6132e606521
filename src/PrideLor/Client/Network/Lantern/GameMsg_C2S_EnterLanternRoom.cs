namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Enters a lantern room that has a password, to dance or to watch.
    /// </summary>
    public class GameMsg_C2S_EnterLanternRoom : GameMsgBase
    {
        public uint m_nRoomID;
        public string m_strRoomPwd = string.Empty;
        public bool m_bAudience;

        public GameMsg_C2S_EnterLanternRoom()
            : base(GameMsgType.MSG_C2S_EnterLanternRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutBool(m_bAudience);
            return true;
        }
    }
}
