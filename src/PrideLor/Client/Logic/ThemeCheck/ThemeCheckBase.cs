using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.ThemeCheck
{
    /// <summary>
    /// Theme rooms: what the main player's cloth effect suits allow. The suits are the last ones
    /// the server synced (GameMsg_S2C_SyncClothEffectTransformInfo).
    /// </summary>
    public class ThemeCheckBase
    {
        private static List<PlayerClothEffectSuit> s_ListSuitInfo = new List<PlayerClothEffectSuit>();

        public static List<PlayerClothEffectSuit> SuitList
        {
            get { return s_ListSuitInfo; }
            set { s_ListSuitInfo = value ?? new List<PlayerClothEffectSuit>(); }
        }

        /// <summary>
        /// How many of the player's suits give the power.
        /// </summary>
        public int GetHasPowerCount(EClothEffectPower power)
        {
            int count = 0;
            for (int i = 0; i < s_ListSuitInfo.Count; i++)
            {
                if (s_ListSuitInfo[i] != null && s_ListSuitInfo[i].HasPower(power))
                {
                    count++;
                }
            }
            return count;
        }
    }
}
