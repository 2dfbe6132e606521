namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Asks for the online state of a temporary list (play mates or chat mates, FriendTempType).
    /// </summary>
    public class GameMsg_C2S_GetTempListPlayerOnlineInfo : GameMsgBase
    {
        public byte m_nListType;

        public GameMsg_C2S_GetTempListPlayerOnlineInfo()
            : base(GameMsgType.MSG_C2S_GetTempListPlayerOnlineInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nListType);
            return true;
        }
    }
}
