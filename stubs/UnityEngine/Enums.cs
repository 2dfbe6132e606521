// Stand-in for the Unity engine: the small engine enums the code passes around.
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        PlayNow = 2
    }

    public enum LightType
    {
        Directional = 1
    }

    public enum CameraClearFlags
    {
        Depth = 3,
        Nothing = 4
    }

    public enum ForceMode
    {
        Acceleration = 5
    }

    public enum AudioType
    {
        MPEG = 13
    }
}
