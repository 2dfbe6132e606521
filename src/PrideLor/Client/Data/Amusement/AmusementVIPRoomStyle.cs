namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// How the room item of a VIP scene looks: its background and its foreground sprites.
    /// </summary>
    public class AmusementVIPRoomStyle
    {
        public string BackgroundAtlas = string.Empty;
        public string BackgroundSprite = string.Empty;
        public string ForegroundAtlas = string.Empty;
        public string ForegroundSprite = string.Empty;
        public string ForegroundSprite2 = string.Empty;
    }
}
