/*
 * Decodes the result of a sweep: a ushort count of piece rewards, each decoded by
 * LanternPieceRewardInfo, then the remaining star dust.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The pieces a sweep won (behind a ushort count), then the star dust left.
    /// </summary>
    public class GameMsg_S2C_QuickFinishParcloseSuc : GameMsgBase
    {
        public List<LanternPieceRewardInfo> m_PieceRewardInfoList = new List<LanternPieceRewardInfo>();
        public int m_StarDustRemain;

        public GameMsg_S2C_QuickFinishParcloseSuc()
            : base(GameMsgType.MSG_S2C_QuickFinishParcloseSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // When the count is 0, no reward is read and the list stays empty; m_StarDustRemain is
            // still read after it.
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternPieceRewardInfo piece = new LanternPieceRewardInfo();
                piece.DoDecode(DataIn);
                m_PieceRewardInfoList.Add(piece);
            }
            // Read with GetInt, so the remaining star dust is signed, like m_StarDustCount in the
            // base info.
            m_StarDustRemain = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuickFinishParcloseSuc();
        }
    }
}
