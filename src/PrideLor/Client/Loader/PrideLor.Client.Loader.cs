namespace PrideLor.Client.Loader
{
    using PrideLor.Client.Common;

    /// <summary>
    /// Explicit values from 0 to 7. MAX is 8, one past AssetBundle.
    /// </summary>
    public enum DownLoadAssetType : byte
    {
        None = 0,
        ConfigVersion = 1,
        AssetConfig = 2,
        Texture = 3,
        Text = 4,
        Audio = 5,
        Movie = 6,
        AssetBundle = 7,
        MAX = 8
    }
}
