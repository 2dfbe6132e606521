/*
 * Decodes the main player's lantern rank refresh: a ushort rank, then the best zone and best stage
 * as one byte each.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The main player's new rank, best zone and best stage.
    /// </summary>
    public class GameMsg_S2C_RefreshMyLanternRank : GameMsgBase
    {
        public ushort m_MyRank;
        public byte m_MyBestZone;
        public byte m_MyBestStage;

        public GameMsg_S2C_RefreshMyLanternRank()
            : base(GameMsgType.MSG_S2C_RefreshMyLanternRank)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // These are the same three fields, in the same order, as the start of the rank list
            // reply, without the two names that reply adds.
            m_MyRank = DataIn.GetUShort();
            m_MyBestZone = DataIn.GetByte();
            m_MyBestStage = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshMyLanternRank();
        }
    }
}
