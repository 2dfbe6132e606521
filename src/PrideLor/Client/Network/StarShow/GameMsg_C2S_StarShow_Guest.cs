/*
 * Builds a request to visit one friend's job. doEncode writes the friend's unsigned id, set in
 * m_FriendId, as the sole payload value.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 探班 MSG_C2S_StarShow_Guest
    /// </summary>
    public class GameMsg_C2S_StarShow_Guest : GameMsgBase
    {
        public uint m_FriendId;

        public GameMsg_C2S_StarShow_Guest()
            : base(GameMsgType.MSG_C2S_StarShow_Guest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_FriendId);
            return true;
        }
    }
}
