// Stand-in for the Unity engine: the frame loop that the host calls (Engine.Tick / Engine.Run).
// It runs the MonoBehaviour life cycle, coroutines and Invoke, destroys at the end of a frame, and
// loads the level asked for there. The host plugs in the makers of the placeholders for the
// prefabs and levels that are engine assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly HashSet<Object> DontDestroy = new HashSet<Object>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();
        private static bool s_InEndOfFrame;
        private static bool s_QuitSent;
        private static string s_PendingLevel;

        /// <summary>
        /// Makes the asset at a Resources path that assets/ does not hold (a blank placeholder), or
        /// gives null. A GameObject it makes becomes a prefab asset; it is made once a path.
        /// </summary>
        public static Func<string, Object> PlaceholderMaker;

        /// <summary>Makes the objects of a level as it loads.</summary>
        public static Action<string> LevelMaker;

        /// <summary>The level named by the last Application.LoadLevel call, or null.</summary>
        public static string LoadedLevel { get; internal set; }

        /// <summary>True once Application.Quit has been called; the host stops its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Runs one frame: advances Time, runs pending Starts, FixedUpdate, Update, Invokes,
        /// coroutines, LateUpdate, end-of-frame coroutines, then the destroys that are due.
        /// </summary>
        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            List<MonoBehaviour> behaviours = LiveBehaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.m_Started && mb.m_Awoken && Runs(mb))
                {
                    mb.m_Started = true;
                    IEnumerator routine = SendLifeCycle(mb, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(mb, routine, null);
                    }
                }
            }
            Time.fixedTime = Mathf.Max(Time.fixedTime, Time.time - 0.3333333f);
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                RunMessage(behaviours, "FixedUpdate");
            }
            // Only the life cycle messages named in Tick are sent; Unity's rendering, GUI and
            // physics messages such as OnGUI or OnCollisionEnter never arrive here.
            RunMessage(behaviours, "Update");
            RunInvokes();
            RunCoroutines(false);
            RunMessage(behaviours, "LateUpdate");
            s_InEndOfFrame = true;
            RunCoroutines(true);
            s_InEndOfFrame = false;
            RunDestroys();
            LoadPendingLevel();
            if (QuitRequested && !s_QuitSent)
            {
                s_QuitSent = true;
                // Quitting here only sends OnApplicationQuit; the objects stay alive and get no
                // OnDisable or OnDestroy, which Unity sends as it tears the scene down after
                // quitting.
                RunMessage(LiveBehaviours(), "OnApplicationQuit");
            }
        }

        /// <summary>Runs up to the given number of frames; stops early once Application.Quit is called.</summary>
        public static void Run(int frames, float deltaTime)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Tick(deltaTime);
            }
        }

        /// <summary>Game time has come to t (a float rounding below it still counts).</summary>
        private static bool Reached(float t)
        {
            return Time.time + 1e-4f >= t;
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        private static void RunMessage(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.m_Started && Runs(mb))
                {
                    SendLifeCycle(mb, message);
                }
            }
        }

        private static object SendLifeCycle(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, false);
            return m == null ? null : Call(mb, m, null);
        }

        /// <summary>
        /// The method of that name on the script's class or its bases, at any access level, with no
        /// parameter (or one, when oneParameter is set).
        /// </summary>
        internal static MethodInfo FindMessage(Type type, string name, bool oneParameter)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + oneParameter;
            MethodInfo found;
            if (s_Messages.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && (count == 0 || (oneParameter && count == 1)))
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Messages[key] = found;
            return found;
        }

        /// <summary>Calls a message; an exception it throws is logged, as the engine does.</summary>
        internal static object Call(MonoBehaviour mb, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                if (value == null && ps[0].ParameterType.IsValueType)
                {
                    value = Activator.CreateInstance(ps[0].ParameterType);
                }
                args = new object[] { value };
            }
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Awake once, then OnEnable when the script is enabled on an active object.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                SendLifeCycle(mb, "Awake");
            }
            if (!mb.m_Live && Runs(mb))
            {
                mb.m_Live = true;
                SendLifeCycle(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.m_Live)
            {
                mb.m_Live = false;
                SendLifeCycle(mb, "OnDisable");
            }
        }

        private static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                Subtree(child.gameObject, list);
            }
        }

        private static List<MonoBehaviour> Scripts(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in go.m_Components)
            {
                if (c is MonoBehaviour)
                {
                    list.Add((MonoBehaviour)c);
                }
            }
            return list;
        }

        /// <summary>
        /// Makes a change to activity or parenting and sends OnEnable/OnDisable (and a first Awake)
        /// to the scripts whose object became active or inactive in the hierarchy by it.
        /// </summary>
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<GameObject> subtree = new List<GameObject>();
            Subtree(go, subtree);
            bool[] before = new bool[subtree.Count];
            for (int i = 0; i < subtree.Count; i++)
            {
                before[i] = subtree[i].activeInHierarchy;
            }
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject g = subtree[i];
                bool now = g.activeInHierarchy;
                if (now == before[i] || g.m_Destroyed)
                {
                    continue;
                }
                foreach (MonoBehaviour mb in Scripts(g))
                {
                    if (now)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        Disable(mb);
                        StopCoroutines(mb, c => true);
                    }
                }
            }
        }

        /// <summary>Awake/OnEnable for a new copy made by Instantiate, if it is active.</summary>
        internal static void Activate(GameObject root)
        {
            List<GameObject> subtree = new List<GameObject>();
            Subtree(root, subtree);
            foreach (GameObject g in subtree)
            {
                if (g.activeInHierarchy)
                {
                    foreach (MonoBehaviour mb in Scripts(g))
                    {
                        Wake(mb);
                    }
                }
            }
        }

        /// <summary>Makes the object a prefab asset, as a placeholder that Resources loads is.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.MakeAsset();
        }

        internal static void RequestLevel(string name)
        {
            LoadedLevel = name;
            s_PendingLevel = name;
        }

        /// <summary>
        /// The level asked for loads at the end of the frame: the objects of the level before go,
        /// but for the hierarchies kept by DontDestroyOnLoad, and the new level's objects are made.
        /// </summary>
        private static void LoadPendingLevel()
        {
            string level = s_PendingLevel;
            if (level == null)
            {
                return;
            }
            s_PendingLevel = null;
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.parent == null && !Kept(go))
                {
                    DestroyNow(go);
                }
            }
            if (LevelMaker != null)
            {
                LevelMaker(level);
            }
        }

        private static bool Kept(GameObject root)
        {
            List<GameObject> subtree = new List<GameObject>();
            Subtree(root, subtree);
            // A root is kept whole when any object or component anywhere below it was marked;
            // Unity's DontDestroyOnLoad works only on root objects or on components of root
            // objects.
            return subtree.Exists(g => DontDestroy.Contains(g) || g.m_Components.Exists(c => DontDestroy.Contains(c)));
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = s_Destroys.FindAll(p => Reached(p.Value));
            s_Destroys.RemoveAll(p => Reached(p.Value));
            foreach (KeyValuePair<Object, float> p in due)
            {
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> subtree = new List<GameObject>();
                Subtree(go, subtree);
                foreach (GameObject g in subtree)
                {
                    foreach (MonoBehaviour mb in Scripts(g))
                    {
                        Disable(mb);
                    }
                }
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        DestroyComponent(c);
                    }
                    g.m_Destroyed = true;
                    Objects.Remove(g);
                    DontDestroy.Remove(g);
                }
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.m_Children.Remove(go.transform);
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
                    return;
                }
                if (comp is MonoBehaviour)
                {
                    Disable((MonoBehaviour)comp);
                }
                DestroyComponent(comp);
                comp.gameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb, r => true);
                CancelInvokes(mb, null);
                if (mb.m_Awoken)
                {
                    SendLifeCycle(mb, "OnDestroy");
                }
            }
            c.m_Destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (c.m_Owner == (object)owner && match(c))
                {
                    c.m_Done = true;
                }
            }
        }

        /// <summary>
        /// Runs the coroutine to its next wait. A yielded IEnumerator runs nested to its end first;
        /// an exception ends the coroutine and is logged.
        /// </summary>
        private static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.m_Done = true;
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        c.m_Done = true;
                        foreach (Coroutine waiter in s_Coroutines.ToArray())
                        {
                            if (!waiter.m_Done && waiter.m_Wait == Coroutine.Wait.Routine && waiter.m_WaitFor == c)
                            {
                                Step(waiter);
                            }
                        }
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    c.m_Stack.Push((IEnumerator)current);
                    continue;
                }
                c.m_ResumeFrame = Time.frameCount + 1;
                c.m_WaitFor = current;
                if (current is WaitForSeconds)
                {
                    c.m_Wait = Coroutine.Wait.Seconds;
                    c.m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    c.m_Wait = Coroutine.Wait.EndOfFrame;
                    c.m_ResumeFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else if (current is Coroutine)
                {
                    c.m_Wait = Coroutine.Wait.Routine;
                }
                else if (current is AsyncOperation || current is WWW)
                {
                    c.m_Wait = Coroutine.Wait.Operation;
                }
                else
                {
                    c.m_Wait = Coroutine.Wait.Frame;
                }
                return;
            }
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.m_Wait)
            {
                case Coroutine.Wait.Seconds:
                    return Time.frameCount >= c.m_ResumeFrame && Reached(c.m_ResumeTime);
                case Coroutine.Wait.Routine:
                    return ((Coroutine)c.m_WaitFor).m_Done;
                case Coroutine.Wait.Operation:
                    WWW www = c.m_WaitFor as WWW;
                    return www != null ? www.isDone : ((AsyncOperation)c.m_WaitFor).isDone;
                default:
                    return Time.frameCount >= c.m_ResumeFrame;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && (c.m_Wait == Coroutine.Wait.EndOfFrame) == endOfFrame && Ready(c))
                {
                    Step(c);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Method = method;
            e.Time = Time.time + delay;
            e.Repeat = repeat;
            s_Invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!Reached(e.Time))
                {
                    continue;
                }
                if (!s_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Time += e.Repeat;
                }
                else
                {
                    s_Invokes.Remove(e);
                }
                MethodInfo m = FindMessage(e.Owner.GetType(), e.Method, false);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                }
                else
                {
                    Call(e.Owner, m, null);
                }
            }
        }
    }
}
