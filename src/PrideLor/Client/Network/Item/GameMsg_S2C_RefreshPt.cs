/*
 * Decodes a points refresh: two uints read in a fixed order, with nothing else in the payload.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The main player's points now, and the points' total.
    /// </summary>
    public class GameMsg_S2C_RefreshPt : GameMsgBase
    {
        public uint nPt;
        public uint m_nMCoinCount;

        public GameMsg_S2C_RefreshPt()
            : base(GameMsgType.MSG_S2C_RefreshPt)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // nPt is read first and m_nMCoinCount second; swapping the two reads would swap the
            // two values.
            nPt = DataIn.GetUInt();
            m_nMCoinCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPt();
        }
    }
}
