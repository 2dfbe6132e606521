/*
 * Requests ending the relationship with one friend. doEncode writes m_FriendId as a single
 * unsigned integer and nothing else.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 解除关系 MSG_C2S_StarShow_Terminate
    /// </summary>
    public class GameMsg_C2S_StarShow_Terminate : GameMsgBase
    {
        public uint m_FriendId;

        public GameMsg_C2S_StarShow_Terminate()
            : base(GameMsgType.MSG_C2S_StarShow_Terminate)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_FriendId);
            return true;
        }
    }
}
