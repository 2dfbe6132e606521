/*
 * Decodes the main player's entry on the lantern ranking: a ushort rank, the best zone and stage
 * as bytes, then their names as strings.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The main player's own place on the lantern ranking: rank, best zone and stage with their
    /// names.
    /// </summary>
    public class GameMsg_S2C_RequestLanternRankListRes : GameMsgBase
    {
        public ushort m_MyRank;
        public byte m_MyBestZone;
        public byte m_MyBestStage;
        public string m_MyBestZoneName = string.Empty;
        public string m_MyBestStageName = string.Empty;

        public GameMsg_S2C_RequestLanternRankListRes()
            : base(GameMsgType.MSG_S2C_RequestLanternRankListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The first three reads match the rank refresh message; the zone name and then the
            // stage name follow.
            m_MyRank = DataIn.GetUShort();
            m_MyBestZone = DataIn.GetByte();
            m_MyBestStage = DataIn.GetByte();
            m_MyBestZoneName = DataIn.GetPerfixString();
            m_MyBestStageName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestLanternRankListRes();
        }
    }
}
