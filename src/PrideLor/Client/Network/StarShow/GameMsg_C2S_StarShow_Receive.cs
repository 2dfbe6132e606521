/*
 * Builds a request to pick up one friend at the airport. doEncode writes that friend's unsigned id
 * as the message's sole value.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 接机 MSG_C2S_StarShow_Receive
    /// </summary>
    public class GameMsg_C2S_StarShow_Receive : GameMsgBase
    {
        public uint m_FriendId;

        public GameMsg_C2S_StarShow_Receive()
            : base(GameMsgType.MSG_C2S_StarShow_Receive)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_FriendId);
            return true;
        }
    }
}
