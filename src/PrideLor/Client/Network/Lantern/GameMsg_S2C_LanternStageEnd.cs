using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The end of a lantern stage: success, the players' and NPCs' scores, the targets, the money,
    /// then the stage's end data; each list behind a ushort count.
    /// </summary>
    public class GameMsg_S2C_LanternStageEnd : GameMsgBase
    {
        public bool m_IsSuc;
        public List<LanternStageEndInfo> m_PlayerScore = new List<LanternStageEndInfo>();
        public List<uint> m_NpcScore = new List<uint>();
        public List<LanternTargetInfo> m_TargetInfo = new List<LanternTargetInfo>();
        public int m_Money;
        public LanternEndDataInfo lanternEndData;

        public GameMsg_S2C_LanternStageEnd()
            : base(GameMsgType.MSG_S2C_LanternStageEnd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsSuc = DataIn.GetBool();
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternStageEndInfo score = new LanternStageEndInfo();
                score.DoDecode(DataIn);
                m_PlayerScore.Add(score);
            }
            nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                m_NpcScore.Add(DataIn.GetUInt());
            }
            nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternTargetInfo target = new LanternTargetInfo();
                target.DoDecode(DataIn);
                m_TargetInfo.Add(target);
            }
            m_Money = DataIn.GetInt();
            lanternEndData = DecodeEndData(DataIn);
            return true;
        }

        /// <summary>
        /// The end data in the order SetLanternEndData reads it: stars, the stage and zone now
        /// open, exp, the stars in all, the items and pieces won, the story flag, the star dust left.
        /// </summary>
        internal static LanternEndDataInfo DecodeEndData(NetReadBuffer DataIn)
        {
            LanternEndDataInfo info = new LanternEndDataInfo();
            info.m_StarCount = DataIn.GetByte();
            info.m_NewActivedStage = DataIn.GetByte();
            info.m_NewActivedZone = DataIn.GetByte();
            info.m_Exp = DataIn.GetUInt();
            info.m_TotalStarCount = DataIn.GetUShort();
            info.m_RewardList = DataIn.GetList<RewardItemElem>();
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternPieceRewardInfo piece = new LanternPieceRewardInfo();
                piece.DoDecode(DataIn);
                info.m_PieceRewardList.Add(piece);
            }
            info.m_HasStroy = DataIn.GetBool();
            info.m_StarDustRemain = DataIn.GetInt();
            return info;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LanternStageEnd();
        }
    }
}
