using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Child
{
    /// <summary>
    /// How one animation plays: read as a uint id, the animation name, a byte wrap mode, an int
    /// layer and an int weight in hundredths.
    /// </summary>
    public class PlayAnimationInfo : IStaticDataBase, IXQFileLoadable
    {
        public uint ID { get; private set; }
        public string AnimationName { get; private set; }
        public byte PlayMode { get; private set; }
        public int Layer { get; private set; }
        public float Weight { get; private set; }

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
                return false;

            ID = file.ReadUInt();
            AnimationName = file.ReadString();
            PlayMode = file.ReadByte();
            Layer = file.ReadInt();
            Weight = file.ReadInt() / 100f;
            return true;
        }
    }
}
