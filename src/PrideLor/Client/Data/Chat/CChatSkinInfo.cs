using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// One chat skin: its id, name and channel, and how it unlocks with the arguments of the
    /// unlock tip. Read as a short id, the name, a byte channel, a byte unlock type and a ushort
    /// count of tip arguments.
    /// </summary>
    public class CChatSkinInfo : IStaticDataBase<short>
    {
        public short Key { get; private set; }
        public string Name { get; private set; }
        public ChatChannel Channel { get; private set; }
        public ChatUnlockType UnlockType { get; private set; }
        public string[] UnlockTips { get; private set; }

        public bool IsDataValid
        {
            get { return Key > 0; }
        }

        public bool Load(XQFileStream file)
        {
            Key = file.ReadShort();
            Name = file.ReadString();
            Channel = (ChatChannel)file.ReadByte();
            UnlockType = (ChatUnlockType)file.ReadByte();
            UnlockTips = new string[file.ReadUShort()];
            for (int i = 0; i < UnlockTips.Length; ++i)
            {
                UnlockTips[i] = file.ReadString();
            }
            return true;
        }
    }
}
