using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.CatTreasure;

namespace PrideLor.Client.Logic.CatTreasure
{
    /// <summary>
    /// Which cat treasure the player opens and the server's last info on it, whether its free
    /// shakes are there, and the bound-MB treasure's time window: a countdown to its start, then
    /// one to its close (seconds of game time). When it closes, MESSAGE.CatTreasure_CloseBindMB is
    /// raised.
    /// </summary>
    public class CatTreasureData
    {
        public static CatTreasureType TreasureType = CatTreasureType.None;
        public static bool IsOpenBindMB = false;
        public static bool m_MoneyIsFree = false;
        public static bool m_BindMBIsFree = false;
        public static float m_StartCDTime = 0f;
        public static float m_CloseCDTime = 0f;
        public static GameMsg_S2C_GetCatTreasureInfoSuc m_TreasureInfo = null;

        /// <summary>
        /// Counts the free shakes on offer: the money treasure's, and the bound-MB treasure's
        /// while it is open.
        /// </summary>
        public static bool HasFreeTimes(out int num)
        {
            num = 0;
            if (m_MoneyIsFree)
            {
                num++;
            }
            if (IsOpenBindMB && m_BindMBIsFree)
            {
                num++;
            }
            return num > 0;
        }

        public static void UpdateCDTime(float deltaTime)
        {
            if (m_StartCDTime > 0f)
            {
                m_StartCDTime -= deltaTime;
                if (m_StartCDTime <= 0f)
                {
                    IsOpenBindMB = true;
                }
            }
        }

        public static void UpdateCloseCDTime(float deltaTime)
        {
            if (IsOpenBindMB && m_CloseCDTime > 0f)
            {
                m_CloseCDTime -= deltaTime;
                if (m_CloseCDTime <= 0f)
                {
                    IsOpenBindMB = false;
                    Messenger.Broadcast(MESSAGE.CatTreasure_CloseBindMB);
                }
            }
        }
    }
}
