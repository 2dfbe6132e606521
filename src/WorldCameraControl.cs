using UnityEngine;

/// <summary>
/// Keeps where the world camera was between visits to the world; MainLogic drops the cache when the
/// player leaves the world.
/// </summary>
public class WorldCameraControl : MonoBehaviour
{
    private static bool s_HasCache;
    private static Vector3 s_CachePosition;

    public static void ClearCache()
    {
        s_HasCache = false;
        s_CachePosition = Vector3.zero;
    }
}
