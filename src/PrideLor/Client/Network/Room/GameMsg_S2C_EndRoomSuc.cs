/*
 * Decodes the results at the end of a dance. The message starts with eleven fixed arrays of four
 * values, one value per seat, read one whole array at a time. Two counted lists follow, for team
 * marks and heart-beat marks. No lengths are sent for the arrays, so their sizes here decide how
 * much is read: 8 bytes, then 8 uints, then 28 ints, before the first ushort count.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Each dancer's place, grade, mark, exp and hit counts by seat (four seats), the team marks
    /// and the heart-beat marks.
    /// </summary>
    public class GameMsg_S2C_EndRoomSuc : GameMsgBase
    {
        /// <summary>
        /// Index i means the same seat in every array, so seat 2's mark is m_szDancerMark[2] and
        /// its perfect count is m_szDancerPerfect[2]. Changing an array's length changes how many
        /// values are read and shifts every field after it.
        /// </summary>
        public byte[] m_szDancerPlace = new byte[4];
        public byte[] m_szDancerGrade = new byte[4];
        public uint[] m_szDancerMark = new uint[4];
        public uint[] m_szDancerExp = new uint[4];
        public int[] m_szDancerPerfect = new int[4];
        public int[] m_szDancerCool = new int[4];
        public int[] m_szDancerGood = new int[4];
        public int[] m_szDancerBad = new int[4];
        public int[] m_szDancerMiss = new int[4];
        public int[] m_szDancerSpecial = new int[4];
        public int[] m_szDancerIntimacy = new int[4];
        public List<RoleTeamMarkInfo> m_szDanceTeamMark = new List<RoleTeamMarkInfo>();
        public List<HeartBeatMarkInfo> m_HeartBeatMarkInfo = new List<HeartBeatMarkInfo>();

        public GameMsg_S2C_EndRoomSuc()
            : base(GameMsgType.MSG_S2C_EndRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each loop fills one whole array before the next begins. On the wire the four places
            // come first, then the four grades, and so on, grouped by kind rather than by seat.
            for (int i = 0; i < m_szDancerPlace.Length; i++)
            {
                m_szDancerPlace[i] = DataIn.GetByte();
            }
            for (int i = 0; i < m_szDancerGrade.Length; i++)
            {
                m_szDancerGrade[i] = DataIn.GetByte();
            }
            // Marks and exp are read as unsigned values, while the hit counts that follow are
            // signed ints.
            for (int i = 0; i < m_szDancerMark.Length; i++)
            {
                m_szDancerMark[i] = DataIn.GetUInt();
            }
            for (int i = 0; i < m_szDancerExp.Length; i++)
            {
                m_szDancerExp[i] = DataIn.GetUInt();
            }
            for (int i = 0; i < m_szDancerPerfect.Length; i++)
            {
                m_szDancerPerfect[i] = DataIn.GetInt();
            }
            for (int i = 0; i < m_szDancerCool.Length; i++)
            {
                m_szDancerCool[i] = DataIn.GetInt();
            }
            for (int i = 0; i < m_szDancerGood.Length; i++)
            {
                m_szDancerGood[i] = DataIn.GetInt();
            }
            for (int i = 0; i < m_szDancerBad.Length; i++)
            {
                m_szDancerBad[i] = DataIn.GetInt();
            }
            for (int i = 0; i < m_szDancerMiss.Length; i++)
            {
                m_szDancerMiss[i] = DataIn.GetInt();
            }
            for (int i = 0; i < m_szDancerSpecial.Length; i++)
            {
                m_szDancerSpecial[i] = DataIn.GetInt();
            }
            for (int i = 0; i < m_szDancerIntimacy.Length; i++)
            {
                m_szDancerIntimacy[i] = DataIn.GetInt();
            }
            // Cleared first so a reused instance keeps no old entries. The arrays need no
            // clearing, since every slot is overwritten.
            m_szDanceTeamMark.Clear();
            // A ushort count comes before the team entries. A count of 0 leaves the list empty,
            // and the heart-beat count is read right after.
            ushort szDanceTeamMarkCount = DataIn.GetUShort();
            for (int i = 0; i < szDanceTeamMarkCount; i++)
            {
                RoleTeamMarkInfo info = new RoleTeamMarkInfo();
                info.doDecode(DataIn);
                m_szDanceTeamMark.Add(info);
            }
            // Cleared for the same reason as the team list. Its count follows the last team entry.
            m_HeartBeatMarkInfo.Clear();
            ushort HeartBeatMarkInfoCount = DataIn.GetUShort();
            for (int i = 0; i < HeartBeatMarkInfoCount; i++)
            {
                HeartBeatMarkInfo info = new HeartBeatMarkInfo();
                info.doDecode(DataIn);
                m_HeartBeatMarkInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EndRoomSuc();
        }
    }
}
