using System.Collections.Generic;

namespace PrideLor.Client.Logic.HorseRaceLamp
{
    /// <summary>
    /// Missing from the first commit and written from its callers: the lamp's config of each
    /// announcement type. A type with no config is not played.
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
    }
}
