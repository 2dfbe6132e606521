using UnityEngine;

/// <summary>
/// The object that runs the UI's coroutines (window prefab loads, window set-up); it lives across
/// scene loads.
/// </summary>
public class UICoroutine : MonoBehaviour
{
    private static UICoroutine s_UICoroutine;

    public static UICoroutine uiCoroutine
    {
        get { return s_UICoroutine; }
    }

    public static void InitUICoroutine()
    {
        if (s_UICoroutine == null)
        {
            GameObject go = new GameObject("UICoroutine");
            DontDestroyOnLoad(go);
            s_UICoroutine = go.AddComponent<UICoroutine>();
        }
    }
}
