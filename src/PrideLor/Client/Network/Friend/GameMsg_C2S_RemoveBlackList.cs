namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Takes a player off the black list.
    /// </summary>
    public class GameMsg_C2S_RemoveBlackList : GameMsgBase
    {
        public uint m_nRoleId;

        public GameMsg_C2S_RemoveBlackList()
            : base(GameMsgType.MSG_C2S_RemoveBlackList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            return true;
        }
    }
}
