// The start: does the engine's part for the game's first scene. It plugs the placeholder maker for
// the window prefabs into the engine stand-in (Placeholder), makes the scene's objects, the one
// that carries MainLogic first, then the login screen (found by name, "LoginUI") and the tips box,
// and runs the engine stand-in's frame loop, 30 frames a second, until the game quits, the process
// is stopped, or the number of frames given on the command line has run. A line on standard input
// is a tap on the screen: the engine's input sends OnClick to the objects whose collider takes it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

internal static class Program
{
    private const float FrameTime = 1f / 30f;

    private static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;

        Placeholder.Install();
        new GameObject("MainLogic").AddComponent<MainLogic>();
        GameObject loginUI = Placeholder.SceneObject("LoginUI", typeof(LoginUI_Control));
        // The scene's "click the screen" collider starts the login.
        UIButtonMessage start = loginUI.transform.Find("m_Collider").gameObject.AddComponent<UIButtonMessage>();
        start.target = loginUI;
        start.functionName = "OnClickStart";
        Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));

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
}
