/*
 * Keeps one multicast handler per event name. TriggerEvent runs the handlers added for that name
 * in the order they were added, and does nothing for a name that was never added.
 */
using System;
using System.Collections.Generic;

namespace Welrovo.Util
{
    public static class EventDispatcher
    {
        private static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();

        public static void AddEventListener(string eventType, Action handler)
        {
            Action current;
            listeners.TryGetValue(eventType, out current);
            // For a new name current is null, and null + handler is just handler.
            listeners[eventType] = current + handler;
        }

        public static void TriggerEvent(string eventType)
        {
            Action handler;
            if (listeners.TryGetValue(eventType, out handler))
                handler();
        }
    }
}
