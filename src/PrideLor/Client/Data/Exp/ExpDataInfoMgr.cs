using System.Collections.Generic;

namespace PrideLor.Client.Data.Exp
{
    /// <summary>
    /// Experience table: the experience each level needs.
    /// </summary>
    public class ExpDataInfoMgr : StaticDataMgrBase
    {
        private Dictionary<ushort, uint> m_LevelExpDic = new Dictionary<ushort, uint>();

        /// <summary>
        /// 0 for a level the table lacks.
        /// </summary>
        public uint GetTotalExpByLevel(ushort level)
        {
            uint exp = 0;
            m_LevelExpDic.TryGetValue(level, out exp);
            return exp;
        }
    }
}
