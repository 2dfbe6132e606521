/*
 * Reads the BigMama stage state, whose layout branches on a leading bool: only one branch's fields
 * are read from the buffer, and the other branch's fields keep their defaults.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Whether every stage is lost (then who beat it), else the stage now: round, mode and the
    /// score to reach.
    /// </summary>
    public class GameMsg_S2C_SyncBigMamaStageInfo : GameMsgBase
    {
        public bool m_bBigMamaAllLose;
        public byte m_nBeaterType;
        public string m_strRoleName = string.Empty;
        public byte m_nCurRound;
        public byte m_nCurMode;
        public uint m_nTargetScore;

        public GameMsg_S2C_SyncBigMamaStageInfo()
            : base(GameMsgType.MSG_S2C_SyncBigMamaStageInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bBigMamaAllLose = DataIn.GetBool();
            // True reads the beater type and role name; false reads round, mode and target score
            // instead, so on a fresh instance the true path leaves m_nTargetScore at 0 and the
            // false path leaves m_strRoleName empty.
            if (m_bBigMamaAllLose)
            {
                m_nBeaterType = DataIn.GetByte();
                m_strRoleName = DataIn.GetPerfixString();
            }
            else
            {
                m_nCurRound = DataIn.GetByte();
                m_nCurMode = DataIn.GetByte();
                m_nTargetScore = DataIn.GetUInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncBigMamaStageInfo();
        }
    }
}
