// Stands in for the share SDK's platform enum (cn.sharesdk.unity3d.PlatformType, part of the ShareSDK
// Unity plug-in): the platform a share, sign-in or user query went to. The project's ShareSDK.cs passes
// it through its result delegates only and names no member, so it has none.
namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
    }
}
