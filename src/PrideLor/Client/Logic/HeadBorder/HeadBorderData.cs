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
        }
    }
}
