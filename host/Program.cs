// The start: does the engine's part for the game's first scene. It makes the object that carries
// MainLogic and runs the engine stand-in's frame loop, 30 frames a second, until the game quits,
// the process is stopped, or the number of frames given on the command line has run.
using System.Diagnostics;
using System.Threading;
using UnityEngine;

internal static class Program
{
    private const float FrameTime = 1f / 30f;

    private static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;

        new GameObject("MainLogic").AddComponent<MainLogic>();

        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Engine.Tick(FrameTime);
            int wait = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        return 0;
    }
}
