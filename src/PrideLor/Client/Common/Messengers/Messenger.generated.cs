/*
 * Routes five- and six-argument events by string name through a table of delegates. That table is
 * the same dictionary object as MessengerInternal.eventTable, so every Messenger arity shares one
 * registry. AddListener runs MessengerInternal.OnListenerAdding before it combines the handler
 * into the entry. RemoveListener subtracts the handler and then always calls OnListenerRemoved.
 * Broadcast calls OnBroadcasting first, and only then looks up and invokes the stored delegate.
 * Both generic classes follow the same steps and differ only in argument count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Common.Messengers
{
    public static class Messenger<T,U,V,W,X>
    {
        static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

        public static void AddListener (string eventType, Callback<T, U, V, W, X> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            // Reading the entry with the indexer throws if the key is absent, so the entry must
            // already exist by this point; a null stored value casts to null, and adding the
            // handler then yields just the handler.
            eventTable [eventType] = (Callback<T,U,V,W,X>)eventTable [eventType] + handler;
        }

        public static void RemoveListener (string eventType, Callback<T, U, V, W,X> handler)
        {
            MessengerInternal.OnListenerRemoving (eventType, handler);
            if (eventTable.ContainsKey (eventType)) {
                // Subtraction removes the last matching occurrence of the handler; removing the
                // only one stores null under the key rather than deleting the key.
                eventTable [eventType] = (Callback<T, U, V, W, X>)eventTable [eventType] - handler;
            }
            MessengerInternal.OnListenerRemoved (eventType);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3, W arg4, X arg5)
        {
            Messenger<T, U, V, W, X>.Broadcast (eventType, arg1, arg2, arg3, arg4, arg5, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3, W arg4, X arg5, MessengerMode mode)
        {
            MessengerInternal.OnBroadcasting (eventType, mode);
            Delegate d;
            // An unknown event name returns without calling anything; `as` gives null both for a
            // delegate of another signature and for a null entry left by removal, and both cases
            // reach the log branch.
            if (eventTable.TryGetValue (eventType, out d)) {
                Callback<T, U, V, W, X> callback = d as Callback<T, U, V, W, X>;
                if (callback != null) {
                    callback(arg1, arg2, arg3, arg4, arg5);
                } else {
                    Debug.Log(MessengerInternal.CreateBroadcastSignatureException(eventType));
                }
            }
        }
    }

    public static class Messenger<T,U,V,W,X,Y>
    {
        static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

        public static void AddListener (string eventType, Callback<T, U, V, W, X, Y> handler)
        {
            MessengerInternal.OnListenerAdding(eventType, handler);
            eventTable [eventType] = (Callback<T,U,V,W,X,Y>)eventTable [eventType] + handler;
        }

        public static void RemoveListener (string eventType, Callback<T, U, V, W, X, Y> handler)
        {
            MessengerInternal.OnListenerRemoving (eventType, handler);
            if (eventTable.ContainsKey (eventType)) {
                eventTable [eventType] = (Callback<T, U, V, W, X, Y>)eventTable [eventType] - handler;
            }
            MessengerInternal.OnListenerRemoved (eventType);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3, W arg4, X arg5, Y arg6)
        {
            Messenger<T, U, V, W, X, Y>.Broadcast (eventType, arg1, arg2, arg3, arg4, arg5, arg6, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast (string eventType, T arg1, U arg2, V arg3, W arg4, X arg5, Y arg6, MessengerMode mode)
        {
            MessengerInternal.OnBroadcasting (eventType, mode);
            Delegate d;
            if (eventTable.TryGetValue (eventType, out d)) {
                Callback<T, U, V, W, X, Y> callback = d as Callback<T, U, V, W, X, Y>;
                if (callback != null) {
                    callback(arg1, arg2, arg3, arg4, arg5, arg6);
                } else {
                    Debug.Log(MessengerInternal.CreateBroadcastSignatureException(eventType));
                }
            }
        }
    }
}
