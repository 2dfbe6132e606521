using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// One emoticon group, a page of the emoticon panel: its id, kind, atlas and tab sprite. Read
    /// as a short id, a byte kind and the two names.
    /// </summary>
    public class CChatEmoticonGroupInfo : IStaticDataBase<short>
    {
        public short Key { get; private set; }
        public ChatEmoticonType EmoticonType { get; private set; }
        public string Atlas { get; private set; }
        public string Thumb { get; private set; }

        public bool IsDataValid
        {
            get { return Key > 0; }
        }

        public bool Load(XQFileStream file)
        {
            Key = file.ReadShort();
            EmoticonType = (ChatEmoticonType)file.ReadByte();
            Atlas = file.ReadString();
            Thumb = file.ReadString();
            return true;
        }
    }
}
