namespace Opsive.Shared.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>Sends events to the handlers registered by object (none for a global event) and event name.</summary>
    public static class EventHandler
    {
        /// <summary>
        /// Keyed by object and name, so the same name on two objects, or on a null object for a
        /// global event, has separate lists. Lists are never removed once added.
        /// </summary>
        private static Dictionary<(object, string), List<Delegate>> s_Handlers = new Dictionary<(object, string), List<Delegate>>();

        /// <summary>Registers a handler for the event of the object.</summary>
        public static void RegisterEvent<T1>(object obj, string eventName, Action<T1> handler)
        {
            // Duplicates are kept, so a handler registered twice runs twice.
            GetHandlers(obj, eventName).Add(handler);
        }

        /// <summary>Registers a handler for the global event.</summary>
        public static void RegisterEvent<T1, T2, T3>(string eventName, Action<T1, T2, T3> handler)
        {
            GetHandlers(null, eventName).Add(handler);
        }

        /// <summary>Unregisters a handler of the global event.</summary>
        public static void UnregisterEvent<T1, T2, T3>(string eventName, Action<T1, T2, T3> handler)
        {
            // Removes only the first equal delegate. Removing a handler that was never registered
            // does nothing, except add an empty list for the name.
            GetHandlers(null, eventName).Remove(handler);
        }

        /// <summary>Executes the event of the object.</summary>
        public static void ExecuteEvent<T1>(object obj, string eventName, T1 arg1)
        {
            // Runs over a copy, so handlers may register or unregister during the call. A handler
            // of another delegate type under the same key is skipped.
            foreach (var handler in GetHandlers(obj, eventName).ToArray()) {
                (handler as Action<T1>)?.Invoke(arg1);
            }
        }

        /// <summary>Executes the global event.</summary>
        public static void ExecuteEvent<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
        {
            // Copied for the same reason as above, and a handler of another type is skipped in the
            // same way.
            foreach (var handler in GetHandlers(null, eventName).ToArray()) {
                (handler as Action<T1, T2, T3>)?.Invoke(arg1, arg2, arg3);
            }
        }

        /// <summary>Returns the event's handlers, adding an empty list the first time.</summary>
        private static List<Delegate> GetHandlers(object obj, string eventName)
        {
            if (!s_Handlers.TryGetValue((obj, eventName), out var handlers)) {
                handlers = new List<Delegate>();
                s_Handlers.Add((obj, eventName), handlers);
            }
            return handlers;
        }
    }
}
