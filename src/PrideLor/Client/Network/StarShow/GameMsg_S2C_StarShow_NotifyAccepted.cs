/*
 * Decodes the notice that a duet invitation was accepted. doDecode reads one unsigned friend id
 * into m_nFriendID and nothing else.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 合唱被接受 MSG_S2C_StarShow_NotifyAccepted
    /// </summary>
    public class GameMsg_S2C_StarShow_NotifyAccepted : GameMsgBase
    {
        public uint m_nFriendID;

        public GameMsg_S2C_StarShow_NotifyAccepted()
            : base(GameMsgType.MSG_S2C_StarShow_NotifyAccepted)

        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFriendID = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Static factory that returns a new instance for decoding, with m_nFriendID still 0.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_NotifyAccepted();
        }
    }
}
