/*
 * Decodes the main player's new fashion value as a single uint.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The main player's new fashion value.
    /// </summary>
    public class GameMsg_S2C_RefreshFashionValue : GameMsgBase
    {
        public uint m_nFashionValue;

        public GameMsg_S2C_RefreshFashionValue()
            : base(GameMsgType.MSG_S2C_RefreshFashionValue)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFashionValue = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Returns a new instance whose m_nFashionValue is 0 until doDecode runs.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshFashionValue();
        }
    }
}
