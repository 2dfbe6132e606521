namespace PrideLor.Client.Loader
{
    using PrideLor.Client.Common;

    /// <summary>
    /// Explicit values from 0 to 8. MAX is 9, one past ChildRoleSkeleton.
    /// </summary>
    public enum DownLoadAssetType : byte
    {
        None = 0,
        ConfigVersion = 1,
        ConfigText = 2,
        Texture = 3,
        Txt = 4,
        Audio = 5,
        Movie = 6,
        AssetBundle = 7,
        ChildRoleSkeleton = 8,
        MAX = 9
    }
}
