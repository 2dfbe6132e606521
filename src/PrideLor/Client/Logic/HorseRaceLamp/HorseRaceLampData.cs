using System.Collections.Generic;

namespace PrideLor.Client.Logic.HorseRaceLamp
{
    /// <summary>
    /// The lamp's config of each announcement type, as the server's last config reply gave them. A
    /// type with no config is not played.
    /// </summary>
    public class HorseRaceLampData
    {
        private static Dictionary<ushort, HorseRaceLampConfig> s_ConfigDic = new Dictionary<ushort, HorseRaceLampConfig>();

        public static HorseRaceLampConfig GetPriorityConfig(ushort announceType)
        {
            HorseRaceLampConfig config = null;
            s_ConfigDic.TryGetValue(announceType, out config);
            return config;
        }

        /// <summary>
        /// A config reply replaces every config before it.
        /// </summary>
        public static void SetConfigs(Dictionary<ushort, HorseRaceLampConfig> configs)
        {
            s_ConfigDic = configs;
        }
    }
}
