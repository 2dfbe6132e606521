namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Puts a role that is no friend on the black list.
    /// </summary>
    public class GameMsg_C2S_AddBlackList : GameMsgBase
    {
        public uint m_nRoleId;

        public GameMsg_C2S_AddBlackList()
            : base(GameMsgType.MSG_C2S_AddBlackList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            return true;
        }
    }
}
