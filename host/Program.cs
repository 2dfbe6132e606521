// The start: does the engine's part for the game's first scene. It makes the scene's objects, the
// one that carries MainLogic first, then the login screen (found by name, "LoginUI"), and runs the
// engine stand-in's frame loop, 30 frames a second, until the game quits, the process is stopped,
// or the number of frames given on the command line has run. A line on standard input is a tap
// on the screen: the engine's input sends OnClick to the objects whose collider takes it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

internal static class Program
{
    private const float FrameTime = 1f / 30f;

    private static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;

        new GameObject("MainLogic").AddComponent<MainLogic>();
        GameObject loginUI = SceneObject<LoginUI_Control>("LoginUI");
        // The scene's "click the screen" collider starts the login.
        UIButtonMessage start = loginUI.transform.Find("m_Collider").gameObject.AddComponent<UIButtonMessage>();
        start.target = loginUI;
        start.functionName = "OnClickStart";

        int taps = 0;
        new Thread(() => { while (Console.ReadLine() != null) { Interlocked.Increment(ref taps); } }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            if (taps > 0 && Tap())
            {
                Interlocked.Decrement(ref taps);
            }
            Engine.Tick(FrameTime);
            int wait = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        return 0;
    }

    /// <summary>
    /// A tap waits until some collider is there to take it.
    /// </summary>
    private static bool Tap()
    {
        List<GameObject> hit = new List<GameObject>();
        foreach (BoxCollider collider in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
        {
            if (collider.enabled && collider.gameObject.activeInHierarchy)
            {
                hit.Add(collider.gameObject);
            }
        }
        foreach (GameObject go in hit)
        {
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        return hit.Count > 0;
    }

    /// <summary>
    /// A scene object as the engine loads it: its script's serialized references are set before
    /// Awake. The scene's widgets are art the tree lacks, so each is a blank child object with the
    /// component the field names; a reference to another of the project's scripts stays unset, and
    /// an array stays empty.
    /// </summary>
    private static GameObject SceneObject<T>(string name) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
            if (!serialized || f.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                continue;
            }
            if (f.FieldType.IsArray)
            {
                f.SetValue(script, Array.CreateInstance(type, 0));
                continue;
            }
            if (type.Assembly == typeof(T).Assembly)
            {
                continue;
            }
            GameObject widget = new GameObject(f.Name);
            widget.transform.parent = go.transform;
            Component component = type == typeof(GameObject) ? null : widget.AddComponent(type);
            if (component is Collider)
            {
                // Takes no tap until the script turns it on.
                ((Collider)component).enabled = false;
            }
            f.SetValue(script, component != null ? (object)component : widget);
        }
        go.SetActive(true);
        return go;
    }
}
