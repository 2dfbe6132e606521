/*
 * Decodes the server's money refresh into one field, which doDecode reads as a single uint.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The main player's money now.
    /// </summary>
    public class GameMsg_S2C_RefreshMoney : GameMsgBase
    {
        public uint nMoney;

        public GameMsg_S2C_RefreshMoney()
            : base(GameMsgType.MSG_S2C_RefreshMoney)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nMoney = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Returns a fresh, undecoded instance typed as GameMsgBase; nMoney stays 0 until doDecode
        /// runs.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshMoney();
        }
    }
}
