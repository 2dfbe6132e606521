/*
 * A client request whose body is three unsigned 32-bit counts, written in the order A, B, C.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Gives the three resources to the group.
    /// </summary>
    public class GameMsg_C2S_RequestContribute : GameMsgBase
    {
        public uint m_nResACount;
        public uint m_nResBCount;
        public uint m_nResCCount;

        public GameMsg_C2S_RequestContribute()
            : base(GameMsgType.MSG_C2S_RequestContribute)
        {
        }

        /// <summary>
        /// All three are written even when they are zero, so the body's layout never varies. The
        /// server reads them in this same order.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResACount);
            DataOut.PutUInt(m_nResBCount);
            DataOut.PutUInt(m_nResCCount);
            return true;
        }
    }
}
