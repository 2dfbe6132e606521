/*
 * Holds one dancer's result from a common dance: type, role ID, name, sex byte, photo name, win
 * flag, and lists of score strings and score types. No decoding happens here, so callers fill the
 * fields.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.LWStar
{
    public class LWStarCommonDanceResult
    {
        public EDancerType m_eDanceType;
        public uint m_nRoleId;
        public string m_strRoleName;
        public byte m_nSex;
        public string m_strPhotoName;
        public bool m_IsWiner;
        public List<string> m_listScore;
        public List<EScoreType> m_listScoreType;

        public LWStarCommonDanceResult() 
        { 

        }

        /// <summary>
        /// True only for the EOpponentType_Npc type.
        /// </summary>
        public bool IsNpc
        {
            get { return EDancerType.EOpponentType_Npc == m_eDanceType; }
        }
    }
}
