namespace PrideLor.Client.Logic.PreView
{
    /// <summary>
    /// The full-screen preview of a player: whether it is open, and how the player moves in it.
    /// </summary>
    public class PreViewData
    {
        public static bool IsOpenPreView = false;
        public static byte PreViewMoveType = 0;
    }
}
