// The host's input: nothing is drawn, so a line on standard input names what the user taps or
// types. A blank line is a tap on the screen: it waits until a collider is on to take it, and the
// engine's input sends OnClick to the objects whose collider takes it. "<path> <Message>" sends the
// message to the object at the path (a window or scene root, then child names, "name#n" the n-th
// of that name) as a button does; "<path> <Message> true" (or false) sends it that checked state,
// as a checkbox calls its receiver, and "<path> <Message> <n>" that number, as an FSM tells its
// receiver a value; "<path> = <text>" types the text into that object's UIInput;
// "?" prints what is on screen. The lines run in turn, one a frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using PrideLor.Client.Common;
using UnityEngine;

internal static class ScreenInput
{
    private static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();
    private static readonly Regex s_Send = new Regex(@"^(\S+)\s+(\w+)(?:\s+(true|false|-?\d+))?$");
    private static readonly Regex s_Type = new Regex(@"^(\S+)\s*=\s?(.*)$");
    private static string[] s_Screens;

    /// <summary>
    /// Reads standard input from now on; screens are the first scene's screen objects, printed by
    /// "?" while one of that name is active (the login screen made again on a reconnect), before
    /// the shown windows.
    /// </summary>
    public static void Start(params GameObject[] screens)
    {
        s_Screens = Array.ConvertAll(screens, screen => screen.name);
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                s_Lines.Enqueue(line.Trim());
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>Runs the next line; a tap stays first until a collider takes it.</summary>
    public static void Step()
    {
        string line;
        if (!s_Lines.TryPeek(out line) || (line.Length == 0 && !Tap()))
        {
            return;
        }
        s_Lines.TryDequeue(out line);
        try
        {
            Run(line);
        }
        catch (ArgumentException e)
        {
            Console.Out.WriteLine("host: " + line + ": " + e.Message);
        }
    }

    private static void Run(string line)
    {
        Match send = s_Send.Match(line);
        Match type = s_Type.Match(line);
        if (line.Length == 0)
        {
            // The tap has been taken.
        }
        else if (line == "?")
        {
            Print();
        }
        else if (type.Success)
        {
            GameObject go = Find(type.Groups[1].Value);
            UIInput input = go != null ? go.GetComponent<UIInput>() : null;
            if (input != null)
            {
                input.text = type.Groups[2].Value;
            }
            else if (go != null)
            {
                Console.Out.WriteLine("host: " + type.Groups[1].Value + " takes no typing");
            }
        }
        else if (send.Success)
        {
            GameObject go = Find(send.Groups[1].Value);
            if (go != null)
            {
                int number;
                object value = !send.Groups[3].Success ? go : int.TryParse(send.Groups[3].Value, out number) ? number : bool.Parse(send.Groups[3].Value);
                go.SendMessage(send.Groups[2].Value, value, SendMessageOptions.RequireReceiver);
            }
        }
        else
        {
            Console.Out.WriteLine("host: not a line the host reads: " + line);
        }
    }

    /// <summary>The active object at the path from an active root, or null (and says so).</summary>
    private static GameObject Find(string path)
    {
        GameObject go = path.IndexOf('#') < 0 ? GameObject.Find("/" + path) : Nth(path);
        if (go == null)
        {
            Console.Out.WriteLine("host: nothing on screen at " + path);
        }
        return go;
    }

    /// <summary>
    /// The active object at a path whose names may end in #n: the n-th (from 0) active object of
    /// that name there, as the rows of a list are; or null.
    /// </summary>
    private static GameObject Nth(string path)
    {
        Transform at = null;
        foreach (string part in path.Split('/'))
        {
            int hash = part.LastIndexOf('#');
            int n = 0;
            string name = hash >= 0 && int.TryParse(part.Substring(hash + 1), out n) ? part.Substring(0, hash) : part;
            List<Transform> named = new List<Transform>();
            foreach (Transform t in at == null ? (System.Collections.IEnumerable)UnityEngine.Object.FindObjectsOfType(typeof(Transform)) : at)
            {
                if (t.name == name && t.gameObject.activeInHierarchy && (at != null || t.parent == null))
                {
                    named.Add(t);
                }
            }
            at = n < named.Count ? named[n] : null;
            if (at == null)
            {
                return null;
            }
        }
        return at.gameObject;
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
    /// The active screens and the shown windows, each active object that carries something by its
    /// path: the game's scripts on it, a label's text, a sprite's name, an input's text and a
    /// button's enabled state.
    /// </summary>
    private static void Print()
    {
        List<GameObject> shown = new List<GameObject>();
        foreach (string name in s_Screens)
        {
            GameObject screen = GameObject.Find("/" + name);
            if (screen != null && screen.activeInHierarchy)
            {
                shown.Add(screen);
            }
        }
        foreach (UIFlag flag in UIMgr.GetShowUIIDList())
        {
            shown.Add(UIMgr.GetUIWnd(flag).gameObject);
        }
        foreach (GameObject go in shown)
        {
            Print(go.transform, go.name);
        }
        if (shown.Count == 0)
        {
            Console.Out.WriteLine("(nothing on screen)");
        }
    }

    private static void Print(Transform t, string path)
    {
        string line = string.Empty;
        foreach (MonoBehaviour script in t.GetComponents<MonoBehaviour>())
        {
            if (script.GetType().Assembly == typeof(UIWnd).Assembly)
            {
                line += " [" + script.GetType().Name + "]";
            }
        }
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        UIInput input = t.GetComponent<UIInput>();
        UIButton button = t.GetComponent<UIButton>();
        UIImageButton imageButton = t.GetComponent<UIImageButton>();
        if (label != null)
        {
            line += " label \"" + label.text + "\"";
        }
        if (sprite != null)
        {
            line += " sprite \"" + sprite.spriteName + "\"";
        }
        if (input != null)
        {
            line += " input \"" + input.text + "\"";
        }
        if (button != null || imageButton != null)
        {
            line += " button " + ((button != null ? button.isEnabled : imageButton.isEnabled) ? "on" : "off");
        }
        if (line.Length > 0 || t.parent == null)
        {
            Console.Out.WriteLine(path + line);
        }
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf)
            {
                Print(child, path + "/" + child.name);
            }
        }
    }
}
