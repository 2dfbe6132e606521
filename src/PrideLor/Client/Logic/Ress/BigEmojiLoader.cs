using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.BigEmoji;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the big emoji table into StaticData.BigEmojiDataMgr: "atlas" rows (id, the atlas's
    /// name) and "emoji" rows (id, EmojiType, the effect played over the player's head, for a dice
    /// the name its result follows, the menu's sprite, its atlas), in the menu's order.
    /// </summary>
    public class BigEmojiLoader : TxtRowLoader
    {
        protected override void Clear()
        {
            StaticData.BigEmojiDataMgr.EmojiInfoList.Clear();
        }

        protected override void LoadRow(string[] cols)
        {
            if (cols[0] == "atlas" && cols.Length >= 3)
            {
                StaticData.BigEmojiDataMgr.AddEmojiAtlas(uint.Parse(cols[1]), cols[2]);
            }
            else if (cols[0] == "emoji" && cols.Length >= 6)
            {
                CBigEmojiInfo info = new CBigEmojiInfo();
                info.ID = uint.Parse(cols[1]);
                info.Type = (EmojiType)byte.Parse(cols[2]);
                info.EmojiName = cols[3];
                info.SpriteName = cols[4];
                info.AtlasID = uint.Parse(cols[5]);
                StaticData.BigEmojiDataMgr.EmojiInfoList.Add(info);
            }
        }
    }
}
