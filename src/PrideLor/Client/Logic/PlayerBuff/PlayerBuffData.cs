using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.PlayerBuff
{
    /// <summary>
    /// The main player's buffs as the server last sent them; the buff window shows them by tab,
    /// a tab being a buff type.
    /// </summary>
    public class PlayerBuffData
    {
        private static List<BuffInfo> s_Buffs = new List<BuffInfo>();

        public static void SerializeBuffData(List<BuffInfo> buffs)
        {
            s_Buffs = new List<BuffInfo>(buffs);
        }

        /// <summary>
        /// A removed gene takes its buffs with it.
        /// </summary>
        public static void RemoveGeneId(ushort geneId)
        {
            s_Buffs.RemoveAll(buff => buff.m_nGeneID == geneId);
        }

        public static List<BuffInfo> GetByTabType(byte tabType)
        {
            return s_Buffs.FindAll(buff => buff.m_nBuffType == tabType);
        }
    }
}
