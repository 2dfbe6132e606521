namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Moves a friend to the black list.
    /// </summary>
    public class GameMsg_C2S_AddBlackFriend : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_C2S_AddBlackFriend()
            : base(GameMsgType.MSG_C2S_AddBlackFriend)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
}
