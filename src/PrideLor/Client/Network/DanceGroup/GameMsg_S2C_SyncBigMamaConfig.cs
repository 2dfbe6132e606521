/*
 * Decodes the big mama sync message by reading a state byte first, and reads the winner fields
 * only when that state is BigMamaState.Success.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The big mama activity's state; in state 2 (beaten) the winner's type, name and the reward
    /// state follow.
    /// </summary>
    public class GameMsg_S2C_SyncBigMamaConfig : GameMsgBase
    {
        public byte m_nCurState;
        public byte m_nBeaterType;
        public string m_strRoleName = string.Empty;
        public byte m_nRewardState;

        public GameMsg_S2C_SyncBigMamaConfig()
            : base(GameMsgType.MSG_S2C_SyncBigMamaConfig)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurState = DataIn.GetByte();
            // In any other state nothing more is read, so the three winner fields keep whatever
            // values they held before this decode.
            if (m_nCurState == (byte)BigMamaState.Success)
            {
                m_nBeaterType = DataIn.GetByte();
                m_strRoleName = DataIn.GetPerfixString();
                m_nRewardState = DataIn.GetByte();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncBigMamaConfig();
        }
    }
}
