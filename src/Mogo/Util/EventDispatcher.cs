/*
 * Routes named events through one static map from name to a combined delegate. Adding combines the
 * handler onto what is stored, so handlers run in the order added and one added twice runs twice.
 * Triggering casts the stored delegate to the Action shape of the arguments; with no handler, or
 * one of another shape, the cast gives null and nothing runs. Removing the last handler stores
 * null, which counts as none.
 */
using System;
using System.Collections.Generic;

namespace Mogo.Util
{
    public class EventDispatcher
    {
        private static Dictionary<string, Delegate> _listeners = new Dictionary<string, Delegate>();

        public static void AddEventListener(string eventType, Action handler)
        {
            Add(eventType, handler);
        }

        public static void AddEventListener<T>(string eventType, Action<T> handler)
        {
            Add(eventType, handler);
        }

        public static void AddEventListener<T1, T2>(string eventType, Action<T1, T2> handler)
        {
            Add(eventType, handler);
        }

        public static void RemoveEventListener(string eventType, Action handler)
        {
            _listeners[eventType] = Delegate.Remove(Get(eventType), handler);
        }

        public static void TriggerEvent(string eventType)
        {
            (Get(eventType) as Action)?.Invoke();
        }

        public static void TriggerEvent<T>(string eventType, T arg)
        {
            (Get(eventType) as Action<T>)?.Invoke(arg);
        }

        public static void TriggerEvent<T1, T2>(string eventType, T1 arg1, T2 arg2)
        {
            (Get(eventType) as Action<T1, T2>)?.Invoke(arg1, arg2);
        }

        private static void Add(string eventType, Delegate handler)
        {
            // Delegate.Combine throws if the name already holds a handler of another shape, such
            // as Action and then Action<string>.
            _listeners[eventType] = Delegate.Combine(Get(eventType), handler);
        }

        private static Delegate Get(string eventType)
        {
            return _listeners.GetValueOrDefault(eventType);
        }
    }
}
