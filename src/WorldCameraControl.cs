using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its user (MainLogic, on leaving the world): the
/// world camera keeps where it was between visits to the world; the cache is dropped when the
/// player leaves.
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
