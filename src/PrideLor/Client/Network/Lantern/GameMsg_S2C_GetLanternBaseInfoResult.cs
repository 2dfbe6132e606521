/*
 * Decodes the lantern base info in one pass, reading scalars and five ushort-counted lists
 * straight off DataIn in a fixed sequence. The lists are only ever appended to, never cleared, so
 * each decode expects the empty instance that CreateMsg returns. Entry types such as
 * LanternStarRewardInfo, LanternPieceInfo and LanternPictureInfo decode themselves from the same
 * buffer, so the number of bytes each one reads decides where the next field starts.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern base info, in wire order: stars and their rewards, star dust, crystals, help
    /// props and text, new-stage flags, friend help, pieces and pictures, the energy-gift counts,
    /// then the sweep settings; each list behind a ushort count.
    /// </summary>
    public class GameMsg_S2C_GetLanternBaseInfoResult : GameMsgBase
    {
        /// <summary>
        /// Read before the reward count, as a separate ushort; it is not the length of
        /// m_StarRewardList.
        /// </summary>
        public ushort m_StarCount;
        public List<LanternStarRewardInfo> m_StarRewardList = new List<LanternStarRewardInfo>();
        public string m_StarDustName = string.Empty;
        public string m_StarDustPicName = string.Empty;
        public ushort m_StarDustDemanded;
        /// <summary>
        /// Read with GetInt, so unlike the ushort fields around it, this value is signed.
        /// </summary>
        public int m_StarDustCount;
        public bool m_StarDustStroy;
        public ushort m_CurCrystalCount;
        public ushort m_MaxCrystalCount;
        public float m_CrystalCountdown;
        public List<uint> m_StageHelpPropList = new List<uint>();
        public string m_strHelpTitle = string.Empty;
        public string m_strHelpContent = string.Empty;
        public bool m_bHasNewMainStage;
        public bool m_bHasNewThemedStage;
        public ushort m_nFriendHelpChance;
        public List<uint> m_ListInvalidFriendID = new List<uint>();
        public List<LanternPieceInfo> m_ListPiece = new List<LanternPieceInfo>();
        public List<LanternPictureInfo> m_ListTotlePicName = new List<LanternPictureInfo>();
        public uint m_nOnceGetVitNum;
        public uint m_nDailyMaxGetVitNum;
        public uint m_nGetVitNum;
        public uint m_nGiveGetVitResetTime;
        public bool m_SweepSwitch;
        public uint m_SweepTicketId;
        public ushort m_SweepTicketCount;

        public GameMsg_S2C_GetLanternBaseInfoResult()
            : base(GameMsgType.MSG_S2C_GetLanternBaseInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StarCount = DataIn.GetUShort();
            // nNum is reused for every list count below; each loop reads its own count just before
            // its entries.
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternStarRewardInfo reward = new LanternStarRewardInfo();
                reward.DoDecode(DataIn);
                m_StarRewardList.Add(reward);
            }
            // The star dust name and picture name come right after the rewards, so a reward entry
            // that reads the wrong number of bytes misplaces these strings and everything after
            // them.
            m_StarDustName = DataIn.GetPerfixString();
            m_StarDustPicName = DataIn.GetPerfixString();
            m_StarDustDemanded = DataIn.GetUShort();
            m_StarDustCount = DataIn.GetInt();
            m_StarDustStroy = DataIn.GetBool();
            m_CurCrystalCount = DataIn.GetUShort();
            m_MaxCrystalCount = DataIn.GetUShort();
            m_CrystalCountdown = DataIn.GetFloat();
            // For example, if every count is 0, all the lists stay empty and reading goes from
            // m_CrystalCountdown straight on to the help title and content, skipping this loop.
            nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                m_StageHelpPropList.Add(DataIn.GetUInt());
            }
            m_strHelpTitle = DataIn.GetPerfixString();
            m_strHelpContent = DataIn.GetPerfixString();
            m_bHasNewMainStage = DataIn.GetBool();
            m_bHasNewThemedStage = DataIn.GetBool();
            m_nFriendHelpChance = DataIn.GetUShort();
            // The friend IDs are plain uints, one per entry, read right after m_nFriendHelpChance.
            nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                m_ListInvalidFriendID.Add(DataIn.GetUInt());
            }
            nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternPieceInfo piece = new LanternPieceInfo();
                piece.DoDecode(DataIn);
                m_ListPiece.Add(piece);
            }
            // The picture list is the last counted list; only scalars follow it.
            nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternPictureInfo picture = new LanternPictureInfo();
                picture.DoDecode(DataIn);
                m_ListTotlePicName.Add(picture);
            }
            // The four energy-gift counters are uints read one after another; the sweep switch,
            // ticket id and ticket count then end the message.
            m_nOnceGetVitNum = DataIn.GetUInt();
            m_nDailyMaxGetVitNum = DataIn.GetUInt();
            m_nGetVitNum = DataIn.GetUInt();
            m_nGiveGetVitResetTime = DataIn.GetUInt();
            m_SweepSwitch = DataIn.GetBool();
            m_SweepTicketId = DataIn.GetUInt();
            m_SweepTicketCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternBaseInfoResult();
        }
    }
}
