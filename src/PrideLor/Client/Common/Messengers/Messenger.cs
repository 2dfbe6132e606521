/*
 * Each arity class holds a reference to the same MessengerInternal.eventTable. So one event name
 * is a single slot across all arities, and the type check in OnListenerAdding keeps every listener
 * of that name to one delegate type. A listener is added by combining delegates into the slot and
 * removed by subtracting it. Broadcast looks the name up and invokes the combined delegate.
 * Listeners run in the order they were added; if one throws, the rest of that broadcast does not
 * run. Delegates are immutable, so a listener added or removed during a broadcast takes effect
 * from the next one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Common.Messengers
{
    /// <summary>
    /// Carries named events between the game's parts: listeners of an event name all take the same
    /// arguments. Messenger.generated.cs holds the five- and six-argument forms.
    /// </summary>
    public static class Messenger
    {
        /// <summary>
        /// A reference to the shared table, not a copy, so every arity sees the same entries.
        /// </summary>
        static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

        public static void AddListener (string eventType, Callback handler)
        {
            // Puts a null placeholder in for a new name, which the indexer read below needs to
            // avoid KeyNotFoundException. It throws if the name already holds a different delegate
            // type.
            MessengerInternal.OnListenerAdding(eventType, handler);
            // Casting the null placeholder gives null, and null + handler is just handler. Adding
            // the same handler twice makes it run twice.
            eventTable [eventType] = (Callback)eventTable [eventType] + handler;
        }

        public static void RemoveListener (string eventType, Callback handler)
        {
            MessengerInternal.OnListenerRemoving (eventType, handler);
            // Removing from an unknown name does nothing; removing a handler that was never added
            // leaves the delegate unchanged.
            if (eventTable.ContainsKey (eventType)) {
                eventTable [eventType] = (Callback)eventTable [eventType] - handler;
            }
            // When the last handler is gone the slot is null and this deletes the name, so a later
            // AddListener may register it with another signature.
            MessengerInternal.OnListenerRemoved (eventType);
        }

        public static void Broadcast (string eventType)
        {
            // The default mode does not require a listener, so broadcasting a name nobody listens
            // to is silently ignored.
            Messenger.Broadcast (eventType, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast (string eventType, MessengerMode mode)
        {
            // Throws only in REQUIRE_LISTENER mode when the name has no entry.
            MessengerInternal.OnBroadcasting (eventType, mode);
            Delegate d;
            if (eventTable.TryGetValue (eventType, out d)) {
                // The as-cast gives null when the stored delegate has another arity or argument
                // types, for example Callback<int> stored and a no-argument broadcast sent.
                Callback callback = d as Callback;
                if (callback != null) {
                    callback();
                } else {
                    // The mismatch is logged and the exception object is never thrown, so the
                    // broadcast returns normally and no listener runs.
                    Debug.Log(MessengerInternal.CreateBroadcastSignatureException(eventType));
                }
            }
        }
    }

    /// <summary>
    /// The one-argument form; T is part of the delegate type, so Callback&lt;int&gt; and
    /// Callback&lt;string&gt; on one name conflict and the second AddListener throws.
    /// </summary>
    public static class Messenger<T>
    {
        static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

        public static void AddListener (string eventType, Callback<T> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            // Same placeholder and combine rule as the no-argument AddListener.
            eventTable [eventType] = (Callback<T>)eventTable [eventType] + handler;
        }

        public static void RemoveListener (string eventType, Callback<T> handler)
        {
            MessengerInternal.OnListenerRemoving (eventType, handler);
            if (eventTable.ContainsKey (eventType)) {
                eventTable [eventType] = (Callback<T>)eventTable [eventType] - handler;
            }
            MessengerInternal.OnListenerRemoved (eventType);
        }

        public static void Broadcast (string eventType, T arg1)
        {
            Messenger<T>.Broadcast (eventType, arg1, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast (string eventType, T arg1, MessengerMode mode)
        {
            MessengerInternal.OnBroadcasting (eventType, mode);
            Delegate d;
            if (eventTable.TryGetValue (eventType, out d)) {
                // A broadcast whose T differs from the listeners' T fails this cast and only logs.
                Callback<T> callback = d as Callback<T>;
                if (callback != null) {
                    callback(arg1);
                } else {
                    Debug.Log(MessengerInternal.CreateBroadcastSignatureException(eventType));
                }
            }
        }
    }

    /// <summary>
    /// The two-argument form, with the same table, checks and logging as the forms above.
    /// </summary>
    public static class Messenger<T,U>
    {
        static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

        public static void AddListener (string eventType, Callback<T, U> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            eventTable [eventType] = (Callback<T, U>)eventTable [eventType] + handler;
        }

        public static void RemoveListener (string eventType, Callback<T, U> handler)
        {
            MessengerInternal.OnListenerRemoving (eventType, handler);
            if (eventTable.ContainsKey (eventType)) {
                eventTable [eventType] = (Callback<T, U>)eventTable [eventType] - handler;
            }
            MessengerInternal.OnListenerRemoved (eventType);
        }

        public static void Broadcast (string eventType, T arg1, U arg2)
        {
            Messenger<T, U>.Broadcast (eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, MessengerMode mode)
        {
            MessengerInternal.OnBroadcasting (eventType, mode);
            Delegate d;
            if (eventTable.TryGetValue (eventType, out d)) {
                Callback<T, U> callback = d as Callback<T, U>;
                if (callback != null) {
                    callback(arg1, arg2);
                } else {
                    Debug.Log(MessengerInternal.CreateBroadcastSignatureException(eventType));
                }
            }
        }
    }

    /// <summary>
    /// The three-argument form; the rules match the lower arities.
    /// </summary>
    public static class Messenger<T,U,V>
    {
        static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

        public static void AddListener (string eventType, Callback<T, U, V> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            eventTable [eventType] = (Callback<T, U, V>)eventTable [eventType] + handler;
        }

        public static void RemoveListener (string eventType, Callback<T, U, V> handler)
        {
            MessengerInternal.OnListenerRemoving (eventType, handler);
            if (eventTable.ContainsKey (eventType)) {
                eventTable [eventType] = (Callback<T, U, V>)eventTable [eventType] - handler;
            }
            MessengerInternal.OnListenerRemoved (eventType);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3)
        {
            Messenger<T, U, V>.Broadcast (eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
        {
            MessengerInternal.OnBroadcasting (eventType, mode);
            Delegate d;
            if (eventTable.TryGetValue (eventType, out d)) {
                Callback<T, U, V> callback = d as Callback<T, U, V>;
                if (callback != null) {
                    callback(arg1, arg2, arg3);
                } else {
                    Debug.Log(MessengerInternal.CreateBroadcastSignatureException(eventType));
                }
            }
        }
    }

    /// <summary>
    /// The four-argument form, working exactly like the others.
    /// </summary>
    public static class Messenger<T,U,V,W>
    {
        static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

        public static void AddListener (string eventType, Callback<T, U, V, W> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            eventTable [eventType] = (Callback<T, U, V, W>)eventTable [eventType] + handler;
        }

        public static void RemoveListener (string eventType, Callback<T, U, V, W> handler)
        {
            MessengerInternal.OnListenerRemoving (eventType, handler);
            if (eventTable.ContainsKey (eventType)) {
                // As in every arity, the slot becomes null after the last removal and
                // OnListenerRemoved then deletes it.
                eventTable [eventType] = (Callback<T, U, V, W>)eventTable [eventType] - handler;
            }
            MessengerInternal.OnListenerRemoved (eventType);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3, W arg4)
        {
            Messenger<T, U, V, W>.Broadcast (eventType, arg1, arg2, arg3, arg4, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3, W arg4, MessengerMode mode)
        {
            MessengerInternal.OnBroadcasting (eventType, mode);
            Delegate d;
            if (eventTable.TryGetValue (eventType, out d)) {
                Callback<T, U, V, W> callback = d as Callback<T, U, V, W>;
                if (callback != null) {
                    // All four arguments go to every listener in one call of the combined
                    // delegate.
                    callback(arg1, arg2, arg3, arg4);
                } else {
                    Debug.Log(MessengerInternal.CreateBroadcastSignatureException(eventType));
                }
            }
        }
    }
}
