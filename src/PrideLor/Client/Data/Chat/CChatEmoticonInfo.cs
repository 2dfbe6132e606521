using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// One emoticon: its id, its group and its sprites (still and action). Read as a short id, a
    /// short group id and the two sprite names.
    /// </summary>
    public class CChatEmoticonInfo : IStaticDataBase<short>
    {
        public short Key { get; private set; }
        public short GroupId { get; private set; }
        public string SpriteName { get; private set; }
        public string ActionSpriteName { get; private set; }

        public bool IsDataValid
        {
            get { return Key > 0; }
        }

        public bool Load(XQFileStream file)
        {
            Key = file.ReadShort();
            GroupId = file.ReadShort();
            SpriteName = file.ReadString();
            ActionSpriteName = file.ReadString();
            return true;
        }
    }
}
