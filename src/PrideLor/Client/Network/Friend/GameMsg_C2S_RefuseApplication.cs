namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Refuses a friend application; the picked form of address goes with it as with an accept.
    /// </summary>
    public class GameMsg_C2S_RefuseApplication : GameMsgBase
    {
        public uint m_nRoleId;
        public ushort m_nCallToID;

        public GameMsg_C2S_RefuseApplication()
            : base(GameMsgType.MSG_C2S_RefuseApplication)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutUShort(m_nCallToID);
            return true;
        }
    }
}
