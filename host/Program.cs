// The start: does the engine's part for the game's first scene. It plugs the placeholder makers
// into the engine stand-in (window prefabs and levels, Placeholder), makes the scene's objects: the
// font set-up (GameStart), the one that carries MainLogic, then the login screen (found by name,
// "LoginUI"), the tips box, the exit and notice box, the resource check's notice and the
// horse-race lamp's banner, and runs the engine stand-in's frame loop, 30 frames a second, until
// the game quits, the process is stopped, or the number of frames given on the command line has
// run. Standard input is the user's taps and typing (ScreenInput).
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
        // The scene's font set-up (GlobalValue.s_UIFont) comes first.
        Placeholder.SceneObject("GameStart", typeof(GameStart));
        GameObject main = new GameObject("MainLogic");
        main.AddComponent<MainLogic>();
        // The guide's dialog listener, which alone opens the guide dialog, kept with MainLogic.
        main.AddComponent<GuideDialogListener>();
        // The login screen, its "click the screen" collider starting the login.
        GameObject loginUI = Placeholder.SceneObject("LoginUI", typeof(LoginUI_Control));
        GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
        // The exit and notice box: its texts and buttons are in the part that it hides and shows.
        GameObject gameExit = Placeholder.SceneObject("GameExit", typeof(GameExitControl));
        Transform boxPart = gameExit.transform.Find("m_HideObject");
        foreach (Transform part in gameExit.transform)
        {
            if (part != boxPart)
            {
                part.parent = boxPart;
            }
        }
        // The resource check's notice, which the download's steps are shown on, and the horse-race
        // lamp's banner, which the photo screens hide and show again.
        GameObject checkRes = Placeholder.SceneObject("CheckResLoading", typeof(CheckResLoadingCtrl));
        GameObject banner = Placeholder.SceneObject("ChatUI_ScrollAn", typeof(ChatUI_ScrollAnCtrl));
        ScreenInput.Start(loginUI, tipsBox, gameExit, checkRes, banner);

        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            ScreenInput.Step();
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
