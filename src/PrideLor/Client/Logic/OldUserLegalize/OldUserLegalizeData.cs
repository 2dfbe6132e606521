using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.OldUserLegalize
{
    /// <summary>
    /// The old account's legalize reminder: once in the world, an old-platform account waits
    /// LegalizeTipsTime seconds, then the world screen asks it to legalize its account.
    /// </summary>
    public class OldUserLegalizeData
    {
        public static float LegalizeTipsTime = 0f;
        public static bool LegalizeNeedTiming = false;
        public static bool LegalizeNeedShow = false;
        private static float s_Time = 0f;

        /// <summary>
        /// Counts while timing; at LegalizeTipsTime the timing stops and the reminder is due.
        /// </summary>
        public static void UpdateLegalizeTips(float deltaTime)
        {
            if (LegalizeNeedTiming)
            {
                s_Time += deltaTime;
                if (s_Time >= LegalizeTipsTime)
                {
                    LegalizeNeedTiming = false;
                    LegalizeNeedShow = true;
                }
            }
        }

        public static string GetTips()
        {
            return SystemTips.GetTipsContent("LegalizeTips");
        }

        public static void OpenLegalizePage()
        {
            PCommonLogic.CallPlatformMethod("OpenLegalizePage");
        }

        public static void ClearData()
        {
            LegalizeNeedTiming = false;
            LegalizeNeedShow = false;
            s_Time = 0f;
        }
    }
}
