// Stand-in for the iTween plug-in: MoveTo, ScaleTo and RotateTo put a tween component on the
// object that, after "delay", eases its position, scale or rotation to the target over "time"
// seconds (or at "speed" units a second) of the engine's frames, sending "onstart" when it starts
// and "oncomplete" (with "oncompleteparams") to "oncompletetarget" or the object when it ends.
// Stop removes them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these eases exist in this stub; iTween itself has many more, among them easeOutExpo.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutSine,
        easeOutBounce,
        easeOutBack,
        easeInBack,
        easeInOutBack,
        easeOutCirc,
        spring,
    }

    private string m_Type;
    private Hashtable m_Args;
    private Vector3 m_From;
    private Vector3 m_To;
    private float m_Time;
    private float m_Delay;
    private float m_Elapsed;
    private bool m_Running;
    private bool m_Stopped;
    private bool m_Local;
    private EaseType m_Ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // With an odd number of arguments, this stub silently drops the last one; iTween's Hash
        // logs an error and returns null instead.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, "move", Hash("position", position, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, "scale", Hash("scale", scale, "time", time));
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, "rotate", Hash("rotation", rotation, "time", time));
    }

    public static void Stop(GameObject target)
    {
        Stop(target, "");
    }

    /// <summary>Stops the tweens whose kind ("moveto", "scaleto", "rotateto") starts with type.</summary>
    public static void Stop(GameObject target, string type)
    {
        foreach (iTween tween in target.GetComponentsInChildren<iTween>(true))
        {
            if (tween.gameObject == target && (tween.m_Type + "to").StartsWith(type.ToLowerInvariant()))
            {
                tween.m_Stopped = true;
                Destroy(tween);
            }
        }
    }

    private static void Launch(GameObject target, string type, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Type = type;
        tween.m_Args = args;
        tween.m_Time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_Delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.m_Local = args.Contains("islocal") && (bool)args["islocal"];
        // The default ease here is linear, while iTween's default is easeOutExpo; iTween also
        // accepts an ease given as a string, which this cast does not.
        tween.m_Ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
    }

    private void Update()
    {
        if (m_Stopped)
        {
            return;
        }
        m_Elapsed += Time.deltaTime;
        if (!m_Running)
        {
            if (m_Elapsed < m_Delay)
            {
                return;
            }
            m_Elapsed = 0f;
            m_Running = true;
            Begin();
            Callback("onstart", "onstarttarget", "onstartparams");
        }
        float t = m_Time > 0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1f;
        // Rotations here lerp each Euler angle in a straight line, so going from 350 to 10 degrees
        // turns 340 degrees the long way round; iTween's RotateTo takes the shorter way.
        Apply(m_From + (m_To - m_From) * Ease(m_Ease, t));
        if (t >= 1f)
        {
            m_Stopped = true;
            Callback("oncomplete", "oncompletetarget", "oncompleteparams");
            Destroy(this);
        }
    }

    /// <summary>Takes the start from the object as it is now, and the end from the arguments.</summary>
    private void Begin()
    {
        m_From = Current();
        m_To = m_From;
        string key = m_Type == "move" ? "position" : (m_Type == "scale" ? "scale" : "rotation");
        if (m_Args.Contains(key))
        {
            m_To = (Vector3)m_Args[key];
        }
        if (m_Args.Contains("x")) { m_To.x = Convert.ToSingle(m_Args["x"]); }
        if (m_Args.Contains("y")) { m_To.y = Convert.ToSingle(m_Args["y"]); }
        if (m_Args.Contains("z")) { m_To.z = Convert.ToSingle(m_Args["z"]); }
        if (m_Args.Contains("speed"))
        {
            m_Time = Vector3.Distance(m_From, m_To) / Convert.ToSingle(m_Args["speed"]);
        }
    }

    private Vector3 Current()
    {
        Transform t = transform;
        if (m_Type == "scale")
        {
            return t.localScale;
        }
        if (m_Type == "rotate")
        {
            return m_Local ? t.localEulerAngles : t.eulerAngles;
        }
        return m_Local ? t.localPosition : t.position;
    }

    private void Apply(Vector3 value)
    {
        Transform t = transform;
        if (m_Type == "scale")
        {
            t.localScale = value;
        }
        else if (m_Type == "rotate" && m_Local)
        {
            t.localEulerAngles = value;
        }
        else if (m_Type == "rotate")
        {
            t.eulerAngles = value;
        }
        else if (m_Local)
        {
            t.localPosition = value;
        }
        else
        {
            t.position = value;
        }
    }

    private void Callback(string name, string targetKey, string paramsKey)
    {
        string method = m_Args[name] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        GameObject target = m_Args[targetKey] as GameObject;
        (target != null ? target : gameObject).SendMessage(method, m_Args[paramsKey], SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The eased share of the way at time t (0 to 1).</summary>
    private static float Ease(EaseType ease, float t)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case EaseType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeOutBounce:
                return Bounce(t);
            case EaseType.easeOutBack:
                t -= 1f;
                return t * t * ((back + 1f) * t + back) + 1f;
            case EaseType.easeInBack:
                return t * t * ((back + 1f) * t - back);
            case EaseType.easeInOutBack:
                const float inOutBack = back * 1.525f;
                t *= 2f;
                if (t < 1f)
                {
                    return 0.5f * t * t * ((inOutBack + 1f) * t - inOutBack);
                }
                t -= 2f;
                return 0.5f * (t * t * ((inOutBack + 1f) * t + inOutBack) + 2f);
            case EaseType.easeOutCirc:
                t -= 1f;
                return Mathf.Sqrt(1f - t * t);
            case EaseType.spring:
                float s = (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
                return t >= 1f ? 1f : s;
            default:
                return t;
        }
    }

    private static float Bounce(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
