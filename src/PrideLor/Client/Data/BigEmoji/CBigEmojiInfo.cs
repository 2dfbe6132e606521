using PrideLor.Client.Common;

namespace PrideLor.Client.Data.BigEmoji
{
    /// <summary>
    /// One big emoji of the table: its id and kind, the sprite shown in the emoji list and the atlas
    /// it lies in, and the name of the effect played over the player's head.
    /// </summary>
    public class CBigEmojiInfo
    {
        public uint ID;
        public EmojiType Type;
        public string EmojiName = string.Empty;
        public string SpriteName = string.Empty;
        public uint AtlasID;
    }
}
