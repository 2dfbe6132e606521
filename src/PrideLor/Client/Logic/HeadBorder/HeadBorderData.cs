using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.HeadBorder
{
    /// <summary>
    /// Missing from the first commit and written from its users (MainLogic, the photo and personal
    /// board screens, the head-border screen): the head border the player wears, and the event the
    /// screens listen on when it changes. Cleared when the player leaves the world.
    /// </summary>
    public static class HeadBorderData
    {
        public static ushort CurrentPhotoBoxID;

        public static event Callback<ushort> CurrentHeadBorderChangedEvent;

        private static List<ushort> s_UncheckedHeadBorders = new List<ushort>();

        /// <summary>
        /// Some head border the player has not looked at yet shows its red point.
        /// </summary>
        public static bool GetRedPointState()
        {
            return s_UncheckedHeadBorders.Count > 0;
        }

        public static void CurrentHeadBorderChanged(ushort headBorderId)
        {
            if (CurrentHeadBorderChangedEvent != null)
            {
                CurrentHeadBorderChangedEvent(headBorderId);
            }
        }

        public static void ClearData()
        {
            CurrentPhotoBoxID = 0;
            s_UncheckedHeadBorders.Clear();
        }
    }
}
