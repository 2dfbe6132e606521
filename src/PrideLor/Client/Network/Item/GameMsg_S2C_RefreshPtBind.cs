/*
 * Decodes the bound-points refresh, a single uint that doDecode reads into nPtBind.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The main player's bound points now.
    /// </summary>
    public class GameMsg_S2C_RefreshPtBind : GameMsgBase
    {
        public uint nPtBind;

        public GameMsg_S2C_RefreshPtBind()
            : base(GameMsgType.MSG_S2C_RefreshPtBind)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nPtBind = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Returns a new instance whose nPtBind is 0 until doDecode fills it.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPtBind();
        }
    }
}
