/*
 * Messenger calls OnListenerAdding before combining a handler, OnListenerRemoving and
 * OnListenerRemoved around a subtraction, and OnBroadcasting before the lookup. A null value in
 * the table is a transient state. It is the placeholder made for a new name, or what is left after
 * the last handler is subtracted, and OnListenerRemoved deletes the latter. These checks are the
 * only thing that keeps one event name to one delegate type.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Common.Messengers
{
    /// <summary>
    /// The one event table that every Messenger arity shares, keyed by event name, and the checks
    /// that keep one name to one listener signature.
    /// </summary>
    internal static class MessengerInternal
    {
        public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
        /// <summary>
        /// With this default, broadcasting an event that has no listener is not an error.
        /// </summary>
        public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

        public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
        {
            Delegate d;
            if (!eventTable.TryGetValue(eventType, out d))
            {
                // The null placeholder lets the caller read the entry with the indexer and combine
                // onto it.
                eventTable.Add(eventType, null);
            }
            else if (d != null && d.GetType() != listenerBeingAdded.GetType())
            {
                // A null entry accepts any delegate type; only a live delegate of another type is
                // refused.
                throw new InvalidOperationException(string.Format("Listener for event \"{0}\" has signature {1}, not {2}", eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
            }
        }

        public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
        {
            Delegate d;
            // A name with no entry passes, so removing from an unknown name is allowed.
            if (eventTable.TryGetValue(eventType, out d) && d != null && d.GetType() != listenerBeingRemoved.GetType())
            {
                throw new InvalidOperationException(string.Format("Listener for event \"{0}\" has signature {1}, not {2}", eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
            }
        }

        public static void OnListenerRemoved(string eventType)
        {
            Delegate d;
            // Only an entry left with no handlers is deleted; an entry still holding others stays.
            if (eventTable.TryGetValue(eventType, out d) && d == null)
            {
                eventTable.Remove(eventType);
            }
        }

        public static void OnBroadcasting(string eventType, MessengerMode mode)
        {
            // In DONT_REQUIRE_LISTENER mode this never throws.
            if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
            {
                throw new InvalidOperationException(string.Format("Broadcasting event \"{0}\" but no listener found", eventType));
            }
        }

        public static Exception CreateBroadcastSignatureException(string eventType)
        {
            // Returned rather than thrown; Messenger passes it to Debug.Log.
            return new InvalidOperationException(string.Format("Broadcasting event \"{0}\" with a signature that its listeners do not have", eventType));
        }
    }
}
