namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Accepts a friend application, with the form of address picked for the new friend.
    /// </summary>
    public class GameMsg_C2S_AcceptApplication : GameMsgBase
    {
        public uint m_nRoleID;
        public ushort m_nCallToID;

        public GameMsg_C2S_AcceptApplication()
            : base(GameMsgType.MSG_C2S_AcceptApplication)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUShort(m_nCallToID);
            return true;
        }
    }
}
