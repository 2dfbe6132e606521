using UnityEngine;

/// <summary>
/// The object that runs the game's coroutines that belong to no window or scene object; it lives
/// across scene loads.
/// </summary>
public class MainCoroutine : MonoBehaviour
{
    private static MainCoroutine s_MainCoroutine;

    public static MainCoroutine mainCoroutine
    {
        get { return s_MainCoroutine; }
    }

    public static void InitMainCoroutine()
    {
        if (s_MainCoroutine == null)
        {
            GameObject go = new GameObject("MainCoroutine");
            DontDestroyOnLoad(go);
            s_MainCoroutine = go.AddComponent<MainCoroutine>();
        }
    }
}
