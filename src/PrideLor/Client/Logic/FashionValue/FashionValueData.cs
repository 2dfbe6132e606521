using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;

namespace PrideLor.Client.Logic.FashionValue
{
    /// <summary>
    /// The fashion value tips and additions. The server tells a player who played before fashion
    /// values came (MSG_S2C_OldPlayerFashionTips) that the tip about them is due; it is shown once,
    /// as the sign-in window closes. The match's judges (TranditionalResult, RhythmMode) add to
    /// each ball's score the fashion value addition of its rank; there is no table of those
    /// additions, so the list is empty and adds nothing. In a lantern stage a player whose fashion
    /// value reaches the zone's has the addition (as the lantern zone list shows it).
    /// </summary>
    public static class FashionValueData
    {
        public static bool NeedFirstFashionTips;

        /// <summary>
        /// Whether the fashion value bonus counts in the lantern stage's score (LanternStageScoreUI_Control
        /// shows its badge); nothing the client reads sets it yet, so it stays off.
        /// </summary>
        public static bool HaveFashionAddition;

        public static void ShowFirstFashionTips()
        {
            if (NeedFirstFashionTips)
            {
                NeedFirstFashionTips = false;
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FashionValue_FirstTips"));
            }
        }

        /// <summary>
        /// The fashion value additions by rank (index: BeatResultRank).
        /// </summary>
        public static List<uint> GetAdditionData()
        {
            return new List<uint>();
        }

        public static bool NeedAdditionFashionValue()
        {
            return RoomData.RoomType == CreateRoomType.Lantern && LanternData.m_CurZoneInfo != null;
        }

        public static bool HaveAdditionFashionValue(uint fashionValue)
        {
            return LanternData.m_CurZoneInfo != null && fashionValue >= LanternData.m_CurZoneInfo.m_ZoneFashionValue;
        }

        /// <summary>
        /// The fashion value of a player in the room; 0 for one not there.
        /// </summary>
        public static uint GetRoleFashionValue(uint roleID)
        {
            PlayerBase player = RoomData.GetRoomPlayerByID(roleID);
            return player != null && player.RoleAttr != null ? player.RoleAttr.FashionValue : 0;
        }

        public static int GetAdditionFashionValue(BeatResultRank rank, List<uint> additionList)
        {
            int index = (int)rank;
            if (additionList != null && index < additionList.Count)
            {
                return (int)additionList[index];
            }
            return 0;
        }
    }
}
